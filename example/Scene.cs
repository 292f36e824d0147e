/*
 * Builds the whole scene in code. Load makes each root inactive through Root, fills it with named
 * children and components, and activates the roots only once all of them exist. The components
 * then wake with every object already in place; for example, UIManager's Awake lists all the UI
 * root's panels. A child made with active false stays hidden after its root wakes. Program finds
 * "UI Root" and "Level" by name, and UIManager finds panels by name, so renaming an object here
 * breaks those lookups.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The game's scene, built as Unity would load it: every object made first, then each root woken.
/// </summary>
public static class Scene
{
	/// <summary>
	/// Sets the length of PlayerList_1, which ConfigManager.RoleCount returns; with 8,
	/// GetRoleChangeList for role 3 lists the other 7 roles.
	/// </summary>
	public const int RoleCount = 8;

	public static void Load()
	{
		List<GameObject> roots = new List<GameObject>();

		GameObject bgm = Root("BGMusic", roots);
		// Program.Show reads the music volume through
		// MusicManager.self.GetComponent<AudioSource>(), so the AudioSource must sit on the same
		// object as MusicManager.
		bgm.AddComponent<AudioSource>().clip = new AudioClip { name = "bgm" };
		bgm.AddComponent<MusicManager>().isBackgroundMusic = true;

		// PaymentJoy sends handleResult to an object named "JavaInterface" unless setHandleName
		// changes it, so this name must match.
		Root("JavaInterface", roots).AddComponent<JavaInterface>();

		GameObject config = Root("ConfigManager", roots);
		ConfigManager configManager = config.AddComponent<ConfigManager>();
		configManager.PlayerList_1 = new GameObject[RoleCount];
		for (int i = 0; i < RoleCount; i++)
		{
			// Role objects stay inactive, so their PlayerControl never wakes, and
			// PlayerControl.self is left to the Level's Player.
			GameObject role = Child("Role" + (i + 1), config.transform, false);
			// Only odd indices get the hammer, so Role2, Role4, Role6 and Role8 have it.
			role.AddComponent<PlayerControl>().isUseHammer = i % 2 == 1;
			configManager.PlayerList_1[i] = role;
		}

		BuildLevel(Root("Level", roots).transform);
		BuildUI(Root("UI Root", roots).transform);

		// Roots wake in the order they were added, so ConfigManager.Instance is set before the
		// Level and UI components wake.
		foreach (GameObject root in roots)
			root.SetActive(true);
	}

	/// <summary>
	/// What InitPlayer finds in a level.
	/// </summary>
	static void BuildLevel(Transform level)
	{
		Child("Player", level).AddComponent<PlayerControl>();
		Child("Main Camera", level).AddComponent<CameraControl>();
		Child("Rider", level).AddComponent<RiderManager>();
		Child("PetControl", level).AddComponent<PetControl>();
		GameObject playPanel = Child("PlayPanel", level);
		// The sprite name is passed explicitly, so Program prints it in brackets instead of the
		// object's name.
		playPanel.AddComponent<PlayPanel>().AttackImage = Sprite("AttackImage", playPanel.transform, "榛果");
		GameObject complete = Child("Game Complete", level);
		GameObject xiongEr = Child("xionger", complete.transform);
		xiongEr.AddComponent<Renderer>().material = new Material { mainTexture = new Texture2D { name = "texture_xionger" } };
		complete.AddComponent<GameCompleteTrigger>().xiongEr = xiongEr;
	}

	static void BuildUI(Transform ui)
	{
		// UIManager lists the UI root's children only once, when it wakes, so GetPanel cannot find
		// a child added later, such as a tip from UITipsShow.
		ui.gameObject.AddComponent<UIManager>();
		ui.gameObject.AddComponent<UITipsShow>();
		// musicManager.onClickBtn plays through GetComponent<AudioSource>() on its own object, so
		// this AudioSource must stay on the UI root.
		ui.gameObject.AddComponent<AudioSource>();
		ui.gameObject.AddComponent<musicManager>().clickClip = new AudioClip { name = "click" };

		Transform opening = Child("OpeningPanel", ui).transform;
		OpeningScene scene = opening.gameObject.AddComponent<OpeningScene>();
		scene.settingHide = Sprite("Setting", opening).gameObject;
		// Hidden after it is made, so it starts off when the opening panel wakes.
		scene.settingHide.SetActive(false);
		scene.musicOff = Sprite("MusicOff", opening).gameObject;
		scene.MoreGame = Sprite("MoreGame", opening).gameObject;
		scene.KefuObj = Sprite("Kefu", opening).gameObject;
		scene.mailCntLbl = Label("MailCount", Sprite("MailBadge", opening).transform);
		scene.Login360 = Child("Login360", opening);
		Sprite("Login360Icon", scene.Login360.transform);
		scene.Uid = Label("Uid", opening);
		scene.BtnClose = Sprite("BtnClose", opening).gameObject;
		scene.BtnCDKey = Sprite("BtnCDKey", opening).gameObject;
		scene.BtnReply = Sprite("BtnReply", opening).gameObject;
		scene.userAgreeMark = Sprite("AgreeMark", opening).gameObject;

		// These stay inactive until UIManager shows them by name; HintPanel.Show and
		// UserProPriPanel.Show depend on the exact names "HintPanel" and "UserProPriPanel".
		foreach (string panel in new[] { "HintPanel", "UserProPriPanel", "Panel_Help", "Panel_ABOUT", "Role_Panel", "PublicMenuPanel" })
			Child(panel, ui, false);
		Child("Panel_Login", ui, false).AddComponent<LoginRewardPanel>();
		BuildPetPanel(Child("PetPanel_W", ui, false).transform);
		// Because the panel is inactive, GiftBagPanel.self stays null until the panel is first
		// shown; ShowGiftManager.ShowGift shows it before calling SetGiftType for that reason.
		Child("GiftBagPanel", ui, false).AddComponent<GiftBagPanel>();
		Child("HongBaoDialog", ui, false).AddComponent<HongBaoDialog>();
	}

	static void BuildPetPanel(Transform panel)
	{
		PetPanelManager pet = panel.gameObject.AddComponent<PetPanelManager>();
		pet.PetListGo = Child("PetList", panel);
		pet.PetListGo.AddComponent<PetChooseGridCreator>();
		pet.HavePetParent = Child("HavePet", panel);
		pet.PrePet = PetView("PrePet", pet.HavePetParent.transform);
		pet.LastPet = PetView("LastPet", pet.HavePetParent.transform);
		pet.NotHavePetParent = Child("NotHavePet", panel);
		Transform notHave = pet.NotHavePetParent.transform;
		pet.notPetModelParent = Child("Model", notHave).transform;
		pet.notPetName = Label("Name", notHave);
		pet.notPetSkill = Label("Skill", notHave);
		pet.MoneyHint = new[] { Label("MoneyHint", notHave).gameObject };
		pet.CurryHint = new[] { Child("CurryHint", notHave) };
		pet.CurryIcon = new[] { Sprite("CurryIcon", pet.CurryHint[0].transform, "coin") };
		pet.CurryCount = new[] { Label("CurryCount", pet.CurryHint[0].transform) };
		pet.payBtnHintList = new[] { Label("BtnBuy", notHave) };
		pet.showCoinUI = Label("Coin", panel);
		pet.showDiaUI = Label("Diamond", panel);
		pet.PetLevelPic = new Texture[] { new Texture { name = "pet_b" }, new Texture { name = "pet_a" }, new Texture { name = "pet_s" } };
		pet.btnAllPet = Sprite("BtnAllPet", panel).gameObject;
		pet.haveRightPetPos = Positions();
		pet.haveLeftPetPos = Positions();
		pet.norHavePetPos = Positions();
	}

	static PetUI PetView(string name, Transform parent)
	{
		GameObject go = Child(name, parent);
		PetUI view = new PetUI { petGo = go, petName = Label("Name", go.transform), petSkill = Label("Skill", go.transform) };
		view.petModelParent = Child("Model", go.transform).transform;
		view.petLevelText = Label("Level", go.transform);
		view.petLevel = Sprite("Badge", go.transform);
		view.BtnGo = Sprite("BtnLevelUp", go.transform).gameObject;
		view.petBg = Child("Bg", go.transform);
		Sprite("MaxLevel", view.petBg.transform).gameObject.SetActive(false);
		return view;
	}

	static List<PetPosition> Positions()
	{
		// Makes eight default entries, the same count as Pet_Manager.PetCount.
		return Enumerable.Range(0, 8).Select(i => new PetPosition()).ToList();
	}

	static GameObject Root(string name, List<GameObject> roots)
	{
		GameObject go = new GameObject(name);
		// The root starts inactive so that nothing under it wakes before Load activates all the
		// roots together.
		go.SetActive(false);
		roots.Add(go);
		return go;
	}

	static GameObject Child(string name, Transform parent, bool active = true)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.SetActive(active);
		return go;
	}

	static UILabel Label(string name, Transform parent)
	{
		return Child(name, parent).AddComponent<UILabel>();
	}

	static UISprite Sprite(string name, Transform parent, string spriteName = null)
	{
		UISprite sprite = Child(name, parent).AddComponent<UISprite>();
		// Without an explicit name, the sprite takes its object's name; Sprite("Setting", opening)
		// shows as "[Setting]".
		sprite.spriteName = spriteName ?? name;
		return sprite;
	}
}
