/*
 * Drives the game's opening scene against the stubs and checks what it shows and does. Each test
 * begins with World.Start, sometimes with a setup action. It then calls the scene's handlers
 * directly through OpeningScene.self, or presses keys and runs frames through World. It reads back
 * open panels, tips, the console log and saved data. Stub services log their own names when
 * called, so many checks search World.Log for those lines, and payments and restores are steered
 * through PaymentJoy.pays and IOSPaymentManager.instance.purchased.
 */
using System;
using System.Linq;
using com.dorteza.PaymentSdkV2;
using UnityEngine;
using Xunit;
using ZPStudio;

public class OpeningTests
{
	[Fact]
	public void OpeningScreenComesUp()
	{
		World.Start(() =>
		{
			// The id and unread count set here are expected back as "玩家编号:10086" on the Uid label
			// and "3" on the mail badge.
			TSingleton<AldeniaSDK>.Instance.uid = "10086";
			TSingleton<AldeniaSDK>.Instance.unReadMailCount = 3;
		});
		OpeningScene o = OpeningScene.self;

		Assert.Contains("PaymentJoy.initSdk", World.Log.ToString());
		Assert.True(World.Open("HintPanel") && World.Open("UserProPriPanel") && UIManager.instance.IsWindowPanel());
		Assert.True(o.userAgreeMark.activeSelf);
		Assert.True(o.BtnClose.activeSelf);
		Assert.False(o.BtnReply.activeSelf);
		Assert.Equal("玩家编号:10086", o.Uid.text);
		Assert.False(o.Login360.activeSelf);
		Assert.False(o.musicOff.activeSelf);
		Assert.False(o.MoreGame.activeSelf);
		Assert.True(o.KefuObj.activeSelf);
		Assert.True(o.mailCntLbl.parent.gameObject.activeSelf);
		Assert.Equal("3", o.mailCntLbl.text);
	}

	[Fact]
	public void OffAndroidTheReplyButtonShowsAndNoIdLeavesTheLabelBlank()
	{
		// On a platform other than Android, no PaymentJoy call may be made and the reply button
		// replaces the close button. With no uid set, the id label stays empty.
		World.Start(() => Application.platform = RuntimePlatform.IPhonePlayer);
		OpeningScene o = OpeningScene.self;

		Assert.DoesNotContain("PaymentJoy", World.Log.ToString());
		Assert.True(World.Open("HintPanel"));
		Assert.False(o.BtnClose.activeSelf);
		Assert.True(o.BtnReply.activeSelf);
		Assert.False(o.BtnCDKey.activeSelf);
		Assert.Equal(string.Empty, o.Uid.text);
		Assert.False(o.mailCntLbl.parent.gameObject.activeSelf);
	}

	[Fact]
	public void StartGameIsRefusedUntilAgreedAndTheLoginPanelIsClosed()
	{
		World.Start();
		// Thirty frames run first, so the refusals below are checked after the scene has run Start
		// and Update for a while.
		World.Frames(30);
		OpeningScene o = OpeningScene.self;
		// The agreement starts ticked (see AgreementTickAndPages), so this click unticks it and
		// OnLoading must refuse with a tip naming the user agreement.
		o.ClickUserChangeMark();
		o.OnLoading();
		Assert.Contains(World.Tips(), t => t.Contains("游戏用户协议"));

		o.ClickUserChangeMark();
		// With the tick back, an open Panel_Login still keeps the scene up. Only after it is
		// hidden may OnLoading hide the scene, open Role_Panel and close HintPanel.
		UIManager.instance.ShowPanel("Panel_Login");
		o.OnLoading();
		Assert.True(o.gameObject.activeSelf);

		UIManager.instance.HidePanel("Panel_Login", false);
		o.OnLoading();
		Assert.False(o.gameObject.activeSelf);
		Assert.True(World.Open("Role_Panel"));
		Assert.False(World.Open("HintPanel"));
	}

	[Fact]
	public void AgreementTickAndPages()
	{
		World.Start();
		OpeningScene o = OpeningScene.self;
		o.ClickUserChangeMark();
		Assert.False(o.userAgreeMark.activeSelf);
		o.ClickUserChangeMark();
		Assert.True(o.userAgreeMark.activeSelf);
		o.ClickUserAgree();
		o.ClickPrivacy();
		Assert.Contains("UserJumpAPI.jumpUserServerPage", World.Log.ToString());
		Assert.Contains("UserJumpAPI.jumpUserprivacyPage", World.Log.ToString());
	}

	[Fact]
	public void SettingsAndMusicOnOff()
	{
		World.Start();
		OpeningScene o = OpeningScene.self;
		o.OnSetting();
		Assert.True(o.settingHide.activeSelf);
		o.OnSetting();
		Assert.False(o.settingHide.activeSelf);

		// Taken before the first OnMusic so the same source is checked for mute and unmute; the
		// lowercase musicManager's source must be muted too.
		AudioSource bgm = MusicManager.self.GetComponent<AudioSource>();
		o.OnMusic();
		Assert.True(o.musicOff.activeSelf);
		Assert.Equal(0f, bgm.volume);
		Assert.Equal(0f, musicManager.self.GetComponent<AudioSource>().volume);
		o.OnMusic();
		Assert.False(o.musicOff.activeSelf);
		Assert.Equal(1f, bgm.volume);
	}

	[Fact]
	public void EscapeExitsUnlessHelpAboutOrTheRedEnvelopeIsOpen()
	{
		World.Start();
		// The entry waits in LogPageManager's buffer. The last asserts expect it flushed to the
		// console, in the stub's "LogPageManager: " format, by the time Escape quits.
		TSingleton<LogSender>.Instance.sendPageLog(1, "启动界面", "打开", "备注");
		foreach (string dialog in new[] { "Panel_Help", "Panel_ABOUT", "HongBaoDialog" })
		{
			// Any one of the three dialogs must stop Escape from quitting. Each is hidden again
			// before the next, so only one is open at a time.
			if (dialog == "Panel_Help")
				OpeningScene.self.OnHelp();
			else if (dialog == "Panel_ABOUT")
				OpeningScene.self.OnAbout();
			else
				UIManager.instance.ShowPanel(dialog);
			World.Key(KeyCode.Escape);
			Assert.False(Host.quit);
			UIManager.instance.HidePanel(dialog, false);
		}
		World.Key(KeyCode.Escape);
		Assert.True(Host.quit);
		Assert.Empty(LogPageManager.Instance.buffer);
		Assert.Contains("LogPageManager: 1|启动界面|打开|备注", World.Log.ToString());
	}

	[Fact]
	public void ServicePagesAndMailBadge()
	{
		World.Start();
		OpeningScene o = OpeningScene.self;
		o.OnKefu();
		o.OnMoreGame();
		o.OnOpenMail();
		o.OnCDKey();
		o.OnAction();
		foreach (string asked in new[] { "OpenKefu", "PaymentJoy.startMoreGame", "OpenMailPage", "OpenCDKey", "openRank" })
			Assert.Contains(asked, World.Log.ToString());

		// The badge must show any positive count and hide at zero.
		TSingleton<AldeniaSDK>.Instance.unReadMailCount = 2;
		o.updateMailCnt();
		Assert.True(o.mailCntLbl.parent.gameObject.activeSelf);
		Assert.Equal("2", o.mailCntLbl.text);
		TSingleton<AldeniaSDK>.Instance.unReadMailCount = 0;
		o.updateMailCnt();
		Assert.False(o.mailCntLbl.parent.gameObject.activeSelf);
	}

	[Fact]
	public void DailySignInStreak()
	{
		World.Start();
		OpeningScene o = OpeningScene.self;
		// The first showLogin in a fresh world starts the streak at day 1 and opens Panel_Login.
		o.showLogin();
		Assert.Contains("UnityPlayer.toggleMobileData", World.Log.ToString());
		Assert.Equal(1, DataUtil.GetInt("LoginDay"));
		Assert.True(World.Open("Panel_Login"));

		// A last login 30 hours ago extends the streak to day 2, while 50 hours ago resets it to
		// 1. The panel is hidden first each time, so its reopening is what gets checked.
		foreach ((int hoursAgo, int day) in new[] { (30, 2), (50, 1) })
		{
			UIManager.instance.HidePanel("Panel_Login", false);
			DataUtil.SetString("LastLoginTime", DateTime.Now.AddHours(-hoursAgo).ToString());
			o.showLogin();
			Assert.Equal(day, DataUtil.GetInt("LoginDay"));
			Assert.True(World.Open("Panel_Login"));
		}

		UIManager.instance.HidePanel("Panel_Login", false);
		// A login one hour ago still opens the panel while TodayRewardGot is unset. Once it is
		// set, showLogin must keep the panel shut and change neither LastLoginTime nor LoginDay.
		DataUtil.SetString("LastLoginTime", DateTime.Now.AddHours(-1).ToString());
		string last = DataUtil.GetString("LastLoginTime");
		o.showLogin();
		Assert.True(World.Open("Panel_Login"));
		UIManager.instance.HidePanel("Panel_Login", false);
		DataUtil.SetBool("TodayRewardGot", true);
		o.showLogin();
		Assert.False(World.Open("Panel_Login"));
		Assert.Equal(last, DataUtil.GetString("LastLoginTime"));
		Assert.Equal(1, DataUtil.GetInt("LoginDay"));
	}

	[Fact]
	public void RestorePurchasesOnceThenTips()
	{
		World.Start();
		OpeningScene o = OpeningScene.self;
		// With nothing in IOSPaymentManager.instance.purchased, the restore finds no product. The
		// first click gives no tip; the second gives the restored-purchases tip.
		o.ClickRecovery();
		Assert.Empty(World.Tips());
		o.ClickRecovery();
		Assert.Contains("已恢复购买礼包", World.Tips());
	}

	[Fact]
	public void RestoredGiftsAreGranted()
	{
		World.Start();
		// Pet 2 must keep its level 5, while the other seven pets end at 1 and every role at 2
		// after the two gift products are restored.
		Pet_Manager.SetPetLevel(2, 5);
		IOSPaymentManager.instance.purchased.Add("com.dorteza.bearadventure2.giftpet");
		IOSPaymentManager.instance.purchased.Add("com.dorteza.bearadventure2.giftrole");
		OpeningScene.self.ClickRecovery();

		Assert.All(Enumerable.Range(1, 8), pet => Assert.Equal(pet == 2 ? 5 : 1, Pet_Manager.GetPetLevel(pet)));
		Assert.All(Enumerable.Range(1, Scene.RoleCount), role => Assert.Equal(2, GameRecordUtil.GetInt("RoleLevel" + role)));
		Assert.Contains("已恢复角色大礼包", World.Tips());
	}

	[Fact]
	public void QKeyListsTheRoleChanges()
	{
		World.Start();
		World.Key(KeyCode.Q);
		Assert.Contains("角色1可换:2,3,4,5,6,7,8", World.Log.ToString());
	}

	[Fact]
	public void UnpaidPaymentTipsAndRestoresTime()
	{
		World.Start();
		bool paid = false;
		// Without PaymentJoy.pays the charge fails. The second StartPayment, made while the first
		// is pending, must not reach PaymentJoy, since only one doCharge line is allowed.
		TSingleton<PaymentManager>.Instance.StartPayment(ChargeID.金币礼包, null, null, () => paid = true);
		TSingleton<PaymentManager>.Instance.StartPayment(ChargeID.钻石礼包);
		// Time is frozen while a payment is pending and must run again after one frame, with a
		// failure tip and no coins or success callback.
		Assert.Equal(0f, Time.timeScale);
		World.Frames(1);

		Assert.Equal(1f, Time.timeScale);
		Assert.Contains("支付失败", World.Tips());
		Assert.False(paid);
		Assert.Equal(0, GameRecordUtil.GetCurrency(UICurrencyType.Coin));
		Assert.Single(World.Log.ToString().Split('\n'), l => l.StartsWith("PaymentJoy.doCharge"));
	}

	[Fact]
	public void PaidPaymentGrantsLogsCountsAndCallsBack()
	{
		World.Start();
		PaymentJoy.pays = true;
		bool paid = false;
		ChargeID heard = ChargeID.None;
		// The result callback keeps the id only on success. The 钻石礼包 pack must give 120 diamonds,
		// buffer a pay entry and bring the price total to 6.
		TSingleton<PaymentManager>.Instance.StartPayment(ChargeID.钻石礼包, (id, ok, data) => heard = ok ? id : ChargeID.None, null, () => paid = true);
		World.Frames(1);

		Assert.Equal(120, GameRecordUtil.GetCurrency(UICurrencyType.Diamond));
		Assert.True(paid);
		Assert.Equal(ChargeID.钻石礼包, heard);
		Assert.Contains("pay|钻石礼包", LogPageManager.Instance.buffer);
		Assert.Equal(6, PayStatistics.Instance.TotalPrice);
	}

	[Fact]
	public void PayStatisticsLimitAndDailyTotals()
	{
		World.Start();
		// Day % 28 + 1 never equals today's day of month: day 28 gives 1, day 31 gives 4, any
		// other day d gives d + 1. So the stored 50 must be dropped: 宠物礼包 alone gives 30, and 金币礼包
		// adds 4 for 34.
		PlayerPrefs.SetInt("DailyPay_Total", DateTime.Now.Day % 28 + 1);
		PlayerPrefs.SetInt("DailyPay", 50);
		PayStatistics.Instance.saveCost(ChargeID.宠物礼包);
		Assert.Equal(30, PayStatistics.Instance.DailyPay);
		PayStatistics.Instance.saveCost(ChargeID.金币礼包);
		Assert.Equal(34, PayStatistics.Instance.DailyPay);
		Assert.True(PayStatistics.Instance.checkLimit());

		// An unknown id only logs the config error; the total stays at 34.
		PayStatistics.Instance.saveCost(ChargeID.None);
		Assert.Contains("Get Charge Config error. chargeId = 0", World.Log.ToString());
		Assert.Equal(34, PayStatistics.Instance.TotalPrice);

		// With totalPay at 0 the limit check fails until the free version is switched on.
		PlayerPrefs.SetInt("totalPay", 0);
		Assert.False(PayStatistics.Instance.checkLimit());
		PayConfig.setFreeVersion();
		Assert.True(PayStatistics.Instance.checkLimit());
	}
}
