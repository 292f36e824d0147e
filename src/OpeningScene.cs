/*
 * Drives the start screen of the game. Awake initializes the payment SDK and shows the agreement
 * and hint panels, OnEnable sets up platform buttons and a three-second delay before entering, and
 * Start reads the volume, extra-game and mail settings. Button handlers mostly play the click
 * sound and then hand off to the SDKs or UIManager. OnLoading is gated by the agreement flag,
 * canLoading and the login reward panel. showLogin runs GetTime, which picks a timestamp and lets
 * isCanLogin update the stored daily check-in streak. ClickRecovery restores iOS purchases and
 * applies each restored pack in payResult.
 */
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;
using System.Text;
using DG.Tweening;
using System;
using ZPStudio;
using System.Text.RegularExpressions;

public class OpeningScene : MonoBehaviour
{
    //是否恢复了IOS内购项目
    private const string IsRecovery = "IsRecovery";


    public GameObject settingHide;//设置面板
    public GameObject musicOff;//音效图标
    public GameObject MoreGame;
    public GameObject KefuObj;
    public UILabel mailCntLbl;
    public GameObject Login360;
    public UILabel Uid;
    [Header("退出游戏按钮")]
    public GameObject BtnClose;
    [Header("兑换码按钮")]
    public GameObject BtnCDKey;
    [Header("回复按钮")]
    public GameObject BtnReply;
    /// <summary>
    /// Entry is refused until this is true. OnEnable clears it, and it is set again either by wait
    /// after three seconds or when GetTime's request finishes, whichever comes first.
    /// </summary>
    bool canLoading = false;
    void Awake()
    {
        // Sets the static instance that other code reaches through OpeningScene.self.
        self = this;
        PaymentSDK.getInstance().InitPaymentSDK();

        if (Application.platform != RuntimePlatform.Android)
            HintPanel.Show();

        UserProPriPanel.Show();
        // Starts with the agreement box ticked, so isUserAgree is true unless the player unticks
        // it with ClickUserChangeMark.
        ShowUserAgreeMark();
    }

    [Header("用户同意协议标志")]
    public GameObject userAgreeMark;
    private bool isUserAgree = false;

    public static  bool iscode;
    void OnEnable()
    {
        ShowCloseBtn();
        ShowCDKeyBtn();
        string uid = TSingleton<AldeniaSDK>.Instance.GetUID();
        // A null or empty UID leaves the label blank instead of showing the prefix with no number.
        Uid.text = (uid == null || uid.Equals(string.Empty)) ? string.Empty : "玩家编号:" + TSingleton<AldeniaSDK>.Instance.GetUID();
        // Each time the screen is enabled, OnLoading is blocked until wait runs three seconds
        // later.
        Invoke("wait",3f);
        canLoading = false;
    }

    public void wait()
    {
        canLoading = true;
    }

    public static OpeningScene self;
    void Start()
    {
        UISprite spr = Login360.GetComponentInChildren<UISprite>();
        Login360.SetActive(false);
        spr.MakePixelPerfect();
        // Music and effects share one on/off value from the SDK, stored as 1 or 0.
        GameRecordUtil.MusicVolumn = GameRecordUtil.EffectVolumn = (PaymentSDK.getInstance().isMusic() ? 1 : 0);
        musicOff.SetActive(GameRecordUtil.MusicVolumn == 0);
        if (!PaymentSDK.getInstance().haveMoreGame())
        {
            MoreGame.SetActive(false);
        }
        if (TSingleton<AldeniaSDK>.Instance.IsCP())
        {
            KefuObj.SetActive(false);
        }

        updateMailCnt();
    }

    void Update ()
    {
        // The back key quits the game, but not while the red-packet dialog, Help panel or About
        // panel is open. In those cases it returns so that key press doesn't also exit.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if(HongBaoDialog.Instance != null && HongBaoDialog.Instance.gameObject.activeSelf)
            {
                return;
            }

            GameObject HelpPanel = UIManager.instance.GetPanel("Panel_Help");
            GameObject AboutPanel = UIManager.instance.GetPanel("Panel_ABOUT");

            if (HelpPanel!=null && HelpPanel.activeSelf || AboutPanel!=null && AboutPanel.activeSelf)
            {
                return;
            }
            OnClose();
        }
        if (Input.GetKeyDown(KeyCode.Q))
        {
			ConfigManager.Instance.GetRoleChangeList(1);//测试角色换肤
		}
    }

    public void OnLoading()
    {
        // Checks run in this order: the agreement tip is shown even during the three-second delay,
        // while the other two guards return silently.
        if (!isUserAgree)
        {
            UITipsShow.self.showAlertTip("请阅读并勾选同意下方的[00ffff]游戏用户协议[-]和[00ffff]隐私保护指引，即可进入游戏");
            return;
        }

        if (!canLoading)
            return;
        if (LoginRewardPanel.Instance != null && LoginRewardPanel.Instance.gameObject.activeSelf)
            return;
        musicManager.self.onClickBtn();
        // Hides this start screen before UIManager switches to the role panel.
        gameObject.SetActive(false);
        UIManager.instance.Back2MainUI("Role_Panel");
	}

	public void OnLogin360()
    {
    }
    public void OnKefu()
    {

        TSingleton<AldeniaSDK>.Instance.OpenKefu();
        musicManager.self.onClickBtn();
    }
    public void OnMoreGame()
    {
        musicManager.self.onClickBtn();
        PaymentSDK.getInstance().startMoreGame();
    }
    public void updateMailCnt()
    {
        int cnt = TSingleton<AldeniaSDK>.Instance.GetUnReadMailCount();
        // A count of zero hides the badge's parent object. Any other value shows it with the
        // number.
        if (cnt == 0)
        {
            mailCntLbl.parent.gameObject.SetActive(false);
        }
        else
        {
            mailCntLbl.parent.gameObject.SetActive(true);
            mailCntLbl.text = cnt.ToString();

        }
    }
    public void OnOpenMail()
    {
        musicManager.self.onClickBtn();
        TSingleton<AldeniaSDK>.Instance.OpenMailPage();
    }
    public void OnCDKey()
    {
        musicManager.self.onClickBtn();
        TSingleton<AldeniaSDK>.Instance.OpenCDKey();
    }
    //用户在启动界面点击退出游戏按钮
    public void OnClose()
    {
        musicManager.self.onClickBtn();
        // Flushes pending log pages before the SDK exits the game.
        LogPageManager.Instance.Flush();
        PaymentSDK.getInstance().exitGame();
    }
    public void OnSetting()  //点击开启关闭的设置
    {
        if (settingHide.activeSelf)
        {
            settingHide.SetActive(false);
        }
        else
        {
            settingHide.SetActive(true);
        }
        musicManager.self.onClickBtn();
        UnityEngine.Random.Range(0, 100);
    }
    public void OnMusic()
    {
        // Toggles between 0 and 1, and effects always follow the music value, so both are muted or
        // unmuted together.
        GameRecordUtil.MusicVolumn = (GameRecordUtil.MusicVolumn == 1) ? 0 : 1.0f;
        GameRecordUtil.EffectVolumn = GameRecordUtil.MusicVolumn;
        musicOff.SetActive(GameRecordUtil.MusicVolumn == 0);
        WDebug.WLog("音效！");
        musicManager.self.onClickBtn();
    }

    //PC游戏开启帮助界面
    public void OnHelp()
    {
        WDebug.WLog("开启帮助界面！");
        UIManager.instance.ShowPanel("Panel_Help", 10, true);
        musicManager.self.onClickBtn();
    }

    //PC游戏开启关于界面
    public void OnAbout()
    {
        WDebug.WLog("开启关于界面！");
        UIManager.instance.ShowPanel("Panel_ABOUT", 10, true);
        musicManager.self.onClickBtn();
    }

    public void showLogin()
    {
        //需要首先判断网络稳定性
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            // With no network, asks the SDK to open network settings. GetTime still runs and falls
            // back to the device clock.
            PaymentSDK.getInstance().openInternet();
        }
        StartCoroutine(GetTime());
    }
    /// <summary>
    /// 点击协议标志
    /// </summary>
    public void ClickUserChangeMark()
    {
        isUserAgree = !isUserAgree;
        userAgreeMark.SetActive(isUserAgree);
    }

    /// <summary>
    /// 点击用户协议文字
    /// </summary>
    public void ClickUserAgree()
    {
        //打开户协议
        WDebug.WLog("点击用户协议");
        UserAgent.UserJumpAPI.jumpUserServerPage();
    }

    /// <summary>
    /// 点击隐私协议
    /// </summary>
    public void ClickPrivacy()
    {
        //打开隐私协议
        WDebug.WLog("点击隐私协议");
        UserAgent.UserJumpAPI.jumpUserprivacyPage();
    }

    /// <summary>
    /// Gets the current time and decides whether to show Panel_Login. If online, it uses the time
    /// returned by a web request. If offline, it uses DateTime.Now. The panel is shown when
    /// isCanLogin allows a new check-in. It is also shown when it doesn't, as long as the
    /// TodayRewardGot flag is false.
    /// </summary>
    IEnumerator GetTime()
    {
        if(Application.internetReachability != NetworkReachability.NotReachable)
        {
            Hashtable table = new Hashtable ();
            table.Add ("content", "text/html; charset=utf-8");
            Dictionary<string, string> dic = new Dictionary<string, string> ();
            dic.Add ("content", "text/html; charset=utf-8");
            WWW www = new WWW ("http://www.hko.gov.hk/cgi-bin/gts/time5a.pr?a=1", null, dic);
            yield return www;
            // Unlocks entry as soon as the request completes, even if it failed.
            canLoading = true;
            if(www.error == null && www.text != null)
            {
                string result = www.text;
                // Drops the first two characters and reads the rest as milliseconds added to the
                // 1970 epoch in local time. Non-numeric text makes long.Parse throw, which ends the
                // coroutine without showing a panel.
                string time = result.Substring(2);
                System.DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
                long lTime = long.Parse(time);
                System.TimeSpan toNow = System.TimeSpan.FromMilliseconds(lTime);
                DateTime timeNow = dtStart.Add(toNow);
                
                if(isCanLogin(timeNow))
                {
                    UIManager.instance.ShowPanel("Panel_Login", 0,true);
                }
                else
                {
                    if(!DataUtil.GetBool("TodayRewardGot"))
                    {
                        UIManager.instance.ShowPanel("Panel_Login", 0, true);
                    }
                }
               
            }
        }
        else
        {
           System.DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
            DateTime timeNow =  DateTime.Now;
           
            if (isCanLogin(timeNow))
            {
                UIManager.instance.ShowPanel("Panel_Login", 0,true);
            }
            else
            {
                if (!DataUtil.GetBool("TodayRewardGot"))
                {
                    UIManager.instance.ShowPanel("Panel_Login", 0, true);
                }
            }
        }
    }


    /// <summary>
    /// Updates the check-in streak from the last stored login time. For example, with the last
    /// login at day 1 10:00, a call at day 2 09:00 (23 hours later) returns false and changes
    /// nothing. At day 2 11:00 (25 hours) it stores the new time and adds 1 to LoginDay. At day 3
    /// 12:00 (50 hours) it stores the time and resets LoginDay to 1.
    /// </summary>
    bool isCanLogin(DateTime time)
    {
       
        string lastLoginTime = DataUtil.GetString("LastLoginTime");
        // With no stored time, this is the first login: the streak starts at day 1 and the method
        // returns true.
        if (lastLoginTime == string.Empty)
        {
            DataUtil.SetInt("LoginDay", 1);
            DataUtil.SetString("LastLoginTime", time.ToString());
            return true;
           
        }

        // The stored string comes from DateTime.ToString, so parsing relies on the same culture
        // format being in effect.
        DateTime lastTime = DateTime.Parse(lastLoginTime);
        double secFromLast = time.Subtract(lastTime).TotalSeconds;

        if (secFromLast < 24 * 60 * 60)
        {
            //不能领取
            return false;
        }
        else if (secFromLast < 48 * 60 * 60)
        {
            DataUtil.SetString("LastLoginTime", time.ToString());
            DataUtil.SetInt("LoginDay",1 + DataUtil.GetInt("LoginDay"));
        }
        else
        {
            //断签
            DataUtil.SetString("LastLoginTime", time.ToString());
            DataUtil.SetInt("LoginDay", 1);
        }
        return true;


    }
    /// <summary>
    /// Returns the text of the first match of the pattern. With no match, indexing the empty
    /// collection throws.
    /// </summary>
    static string GetRegexStr(string html,string regex)
    {
        Regex continueRegex = new Regex(regex);
        MatchCollection continueMatches = continueRegex.Matches(html);
        string continueStr = continueMatches[0].Value;
        return continueStr;
    }
    public void OnAction()
    {
        musicManager.self.onClickBtn();
        TSingleton<AldeniaSDK>.Instance.openRank();
    }

    public void onBaidu1813()
    {
    }

    public void ClickRecovery()
    {
        // The flag is set to 1 right after the restore is requested, whatever the result. Later
        // taps only show the already-restored tip.
        if (PlayerPrefs.GetInt(IsRecovery, 0) == 0)
        {
            IOSPaymentManager.instance.restoreCompletedTransactions(payResult);
            PlayerPrefs.SetInt(IsRecovery, 1);
        }
        else
        {
            UITipsShow.self.showAlertTip("已恢复购买礼包");
        }
        
    }

    /// <summary>
    /// Callback for restored transactions, called once per product. Each identifier is checked on
    /// its own, and only when result is true and the identifier is not empty. Role and pet indices
    /// are 1-based.
    /// </summary>
    void payResult(bool result, int chargeId, string productIdentifier)
    {
        if (result && productIdentifier != string.Empty)
        {
            if (productIdentifier == "com.dorteza.bearadventure2.giftrole")
            {
                WDebug.WLog("恢复角色大礼包");
                for (int i = 0; i < ConfigManager.Instance.RoleCount; i++)
                {
                    // Sets every role, from 1 to RoleCount, to level 2.
                    GameRecordUtil.SetRoleLevel(i + 1, 2);

                }
                UITipsShow.self.showAlertTip("已恢复角色大礼包");
            }

            if (productIdentifier == "com.dorteza.bearadventure2.gift1")
            {
                WDebug.WLog("恢复角色大圣归来礼包");
                // Sets role 4 to the maximum level, gives pets 3 and 6 level 1, and marks the
                // double reward as owned.
                GameRecordUtil.SetRoleLevel(4, ConfigManager.Instance.RoleMaxLevel);
                Pet_Manager.SetPetLevel(3, 1);
                Pet_Manager.SetPetLevel(6, 1);
                DataUtil.SetBool("DoubleRewardGot", true);
                UITipsShow.self.showAlertTip("已恢复大圣归来礼包");
            }

            if (productIdentifier == "com.dorteza.bearadventure2.giftpet")
            {
                WDebug.WLog("恢复宠物大礼包");
                for (int i = 0; i < Pet_Manager.PetCount; i++)
                {
                    // Only raises unowned pets to level 1; higher levels are kept.
                    if (Pet_Manager.GetPetLevel(i + 1) < 1)
                        Pet_Manager.SetPetLevel(i + 1, 1);
                }
                UITipsShow.self.showAlertTip("已恢复宠物大礼包");
            }

            if (productIdentifier == "com.dorteza.bearadventure2.gifts2")
            {
                WDebug.WLog("恢复机甲熊二大礼包");
                // Sets role 8 to the maximum level and marks the double reward as owned.
                GameRecordUtil.SetRoleLevel(8, ConfigManager.Instance.RoleMaxLevel);
                DataUtil.SetBool("DoubleRewardGot", true);
                UITipsShow.self.showAlertTip("已恢复机甲熊二大礼包");
            }
        }
    }


    /// <summary>
    /// 显示和隐藏关闭游戏的按钮
    /// </summary>
    void ShowCloseBtn()
    {
        // Android shows the quit button and hides the reply button, and every other platform does
        // the reverse.
        BtnClose.SetActive(Application.platform == RuntimePlatform.Android);
        BtnReply.SetActive(Application.platform != RuntimePlatform.Android);
    }

	/// <summary>
	/// 显示和隐藏兑换码按钮
	/// </summary>
	void ShowCDKeyBtn()
	{
        // Only changed on iPhone, where the button needs both the static iscode flag and network
        // access. On other platforms it keeps its state from the scene.
        if(Application.platform == RuntimePlatform.IPhonePlayer)
            BtnCDKey.SetActive(iscode && PaymentSDK.getInstance().isHaveInternet);
       
    }

    /// <summary>
    /// 显示协议标识
    /// </summary>
    void ShowUserAgreeMark()
    {
        isUserAgree = true;
        userAgreeMark.SetActive(true);
    }

}
