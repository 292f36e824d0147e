/*
 * Checks video-ad counting and daily caps, player spawning and role changes, and the scene record
 * round trip. It also covers alert tips, delayed destruction and localization lookups. Each test
 * starts from World.Start and uses World.Frames to advance time and World.Tips to read the alert
 * labels on screen.
 */
using System;
using UnityEngine;
using Xunit;
using ZPStudio;
using Position = PlayerVideoManager.VideoPosition;

public class PlayerTests
{
	/// <summary>
	/// Compares two vectors component by component to three decimal places, so float error from
	/// transforms does not fail a test.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.Equal(expected.x, actual.x, 3);
		Assert.Equal(expected.y, actual.y, 3);
		Assert.Equal(expected.z, actual.z, 3);
	}

	[Fact]
	public void VideoAdsRewardCountAndDailyCap()
	{
		World.Start();
		int rewards = 0;
		// Six plays give five rewards, so this position is capped at five per day and the sixth
		// play only shows the no-more-videos tip.
		for (int i = 0; i < 6; i++)
			PlayerVideoManager.PlayVideoAds(Position.选人界面获得钻石视频, () => rewards++);
		Assert.Equal(5, rewards);
		Assert.Contains("当天没有可播放的视频了,请明天再来", World.Tips());
		// The cap is per position: the other two positions still play and each adds one success
		// tip.
		PlayerVideoManager.PlayVideoAds(Position.主界面插频, null);
		PlayerVideoManager.PlayVideoAds(Position.死亡复活视频, null);
		Assert.Equal(2, Array.FindAll(World.Tips(), t => t == "播放成功").Length);
		Assert.Equal(1, PlayerVideoManager.GetCurVideoCount(Position.死亡复活视频));

		// The reset brings the diamond position's count from 5 back to 0.
		PlayerVideoManager.ResetVideoCount();
		Assert.Equal(0, PlayerVideoManager.GetCurVideoCount(Position.选人界面获得钻石视频));
		PlayerVideoManager.PlayVideoAds(Position.死亡复活视频, null);
		PlayerVideoManager.ResetVideoCount();
		Assert.Equal(1, PlayerVideoManager.GetCurVideoCount(Position.死亡复活视频));
	}

	[Fact]
	public void VideoAdsOffAndroidTakeTheEditorPath()
	{
		World.Start();
		// Any platform other than Android takes the editor path, which still shows the success tip
		// and counts the play.
		Application.platform = RuntimePlatform.WindowsPlayer;
		PlayerVideoManager.PlayVideoAds(Position.选人界面获得钻石视频, null);
		Assert.Contains("进入编辑器播放逻辑", World.Log.ToString());
		Assert.Contains("播放成功", World.Tips());
		Assert.Equal(1, PlayerVideoManager.GetCurVideoCount(Position.选人界面获得钻石视频));
	}

	[Fact]
	public void InitPlayerPutsTheSavedRoleInThePlaceholdersPlace()
	{
		World.Start();
		GameObject placeholder = GameObject.Find("Player");
		Transform level = placeholder.transform.parent;
		placeholder.transform.position = new Vector3(1, 2, 3);
		GameRecordUtil.SetInt("RoleID", 3);
		RiderManager.instance.IsRidering = true;
		// With role 3 saved and the rider active, the placeholder named Player is destroyed. The
		// new player takes its name and position, is parented under the rider and becomes the
		// camera target.
		InitPlayer.initPlayer();

		GameObject player = InitPlayer.getPlayer();
		Assert.True(placeholder == null);
		Assert.Same(player, GameObject.Find("Player"));
		Assert.Same(player, CameraControl.self.target);
		Assert.Same(player, PlayerControl.self.gameObject);
		Assert.Same(RiderManager.instance.transform, player.transform.parent);
		Near(new Vector3(1, 2, 3), player.transform.position);
		Assert.False(InitPlayer.touch.activeSelf);
		Assert.Equal("texture_xiongda", GameObject.Find("xionger").GetComponent<Renderer>().material.mainTexture.name);

		GameObject touch = InitPlayer.touch;
		// InitTestPlayer builds a new player and retargets the camera but keeps the same touch
		// object.
		InitPlayer.InitTestPlayer();
		Assert.NotSame(player, InitPlayer.getPlayer());
		Assert.Same(InitPlayer.getPlayer(), CameraControl.self.target);
		Assert.Same(touch, InitPlayer.touch);
	}

	[Fact]
	public void ChangeRoleKeepsThePetAndSetsTheAttackIcon()
	{
		World.Start();
		InitPlayer.initPlayer();
		PlayerControl.self.RealHP = 40;
		PetControl.instance.ChangePet(2, 5);
		// The role change records the old role id and HP and the new id. With no rider it parents
		// the player under Level and swaps the attack icon.
		InitPlayer.ChangeRole(2);

		Assert.Equal(1, TSingleton<TmpRecordMgr>.Instance.OldRoleId);
		Assert.Equal(40, TSingleton<TmpRecordMgr>.Instance.OldHp);
		Assert.Equal(2, TSingleton<TmpRecordMgr>.Instance.ChangeRoleId);
		Assert.Same(GameObject.Find("Level").transform, InitPlayer.getPlayer().transform.parent);
		Assert.Equal("chuizi", PlayPanel.self.AttackImage.spriteName);
		// The current pet is kept across both role changes with exactly one pet model, not
		// duplicated.
		Assert.Equal(1, PetControl.instance.transform.childCount);
		Assert.Equal("pet2_2(Clone)", PetControl.instance.transform.GetChild(0).name);

		InitPlayer.ChangeRole(3);
		Assert.Equal("榛果", PlayPanel.self.AttackImage.spriteName);
		Assert.Equal(1, PetControl.instance.transform.childCount);
	}

	[Fact]
	public void RecordRestoresAMovedTwoLevelTree()
	{
		World.Start();
		new GameObject("DoRecord").AddComponent<DoRecord>();
		GameObject root = new GameObject("Crate");
		Transform a = new GameObject("A").transform, b = new GameObject("B").transform, b0 = new GameObject("B0").transform;
		a.parent = root.transform;
		b.parent = root.transform;
		b0.parent = b;
		a.position = new Vector3(1, 0, 0);
		b.position = new Vector3(0, 1, 0);
		b0.position = new Vector3(0, 1, 2);
		Renderer lit = b0.gameObject.AddComponent<Renderer>();
		lit.lightmapIndex = 2;
		// Recorded under id 7. After the root is moved and turned and every child is displaced,
		// Deserialize restores each world position and the lightmap index goes from 0 back to 2.
		RecordData data = root.AddComponent<RecordInfo>().Serialized(7);

		root.transform.position = new Vector3(5, 5, 5);
		root.transform.rotation = Quaternion.Euler(0, 90, 0);
		a.localPosition = b.localPosition = b0.localPosition = new Vector3(9, 9, 9);
		lit.lightmapIndex = 0;
		root.GetComponent<RecordInfo>().Deserialize(data);

		Near(new Vector3(1, 0, 0), a.position);
		Near(new Vector3(0, 1, 0), b.position);
		Near(new Vector3(0, 1, 2), b0.position);
		Assert.Equal(2, lit.lightmapIndex);

		// A child added after recording has no record; the sibling after it is still found.
		GameObject shelf = new GameObject("Shelf");
		Transform x = new GameObject("X").transform, y = new GameObject("Y").transform;
		x.parent = shelf.transform;
		y.parent = shelf.transform;
		y.position = new Vector3(0, 0, 3);
		RecordData shelfData = shelf.AddComponent<RecordInfo>().Serialized(8);
		// X0 is added under X after recording.
		new GameObject("X0").transform.parent = x;
		y.localPosition = new Vector3(9, 9, 9);
		shelf.GetComponent<RecordInfo>().Deserialize(shelfData);
		Near(new Vector3(0, 0, 3), y.position);
	}

	[Fact]
	public void AlertTipRisesHoldsFadesAndGoes()
	{
		World.Start();
		UITipsShow.self.showAlertTip("你好");
		UILabel tip = UnityEngine.Object.FindObjectOfType<AlertItem>().GetComponent<UILabel>();
		// The tip starts fully transparent. By frame 3 it is opaque at height 250, it is still
		// listed after 13 frames, and it is destroyed by frame 23.
		Assert.Equal(0f, tip.alpha);
		World.Frames(3);
		Assert.Equal(1f, tip.alpha);
		Assert.Equal(250f, tip.transform.localPosition.y, 3);
		World.Frames(10);
		Assert.Equal(new[] { "你好" }, World.Tips());
		World.Frames(10);
		Assert.True(tip == null);
		Assert.Empty(World.Tips());
	}

	[Fact]
	public void FactoryDestroysAfterItsDelayInGameTime()
	{
		World.Start();
		GameObject box = new GameObject("Box");
		Factory.Self.DestroyDelay(box, 1f);
		// The one-second delay counts scaled time, so at half speed the box survives 15 frames and
		// is gone after 21.
		Time.timeScale = 0.5f;
		World.Frames(15);
		Assert.True(box != null);
		World.Frames(6);
		Assert.True(box == null);
	}

	[Fact]
	public void LocalizedPairsAndSharedGameState()
	{
		World.Start();
		LocalizeConfig config = new GameObject("Localize").AddComponent<LocalizeConfig>();
		config.localizations = new[] { new LocalString { key = "start", english = "Start", chinese = "开始" } };
		// Get returns the entry's English and Chinese strings as a pair, English first.
		Assert.Equal(new[] { "Start", "开始" }, config.Get(0));
		GameState.state = (eGameState)2;
		Assert.Equal((eGameState)2, GameState.state);
	}
}
