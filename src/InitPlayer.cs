/*
 * Swaps the placeholder object named Player for the hero prefab of the stored role, keeping its
 * position, rotation and parent, and points the camera at it. ChangeRole saves the old role and
 * HP, stores the new role ID, rebuilds the player through initPlayer, then restores the attack
 * icon and the pet. The touch controller is created once and kept in a static field across calls.
 */
using UnityEngine;

public class InitPlayer : MonoBehaviour {
	public static GameObject touch;
	public static bool hideJoystick;
	private static GameObject curPlayer = null;
	public static void initPlayer()
	{	
		GameObject defaultPlayer=GameObject.Find("Player");
		Vector3 pos=defaultPlayer.transform.position;
		Quaternion rot=defaultPlayer.transform.rotation;
		Transform parent=defaultPlayer.transform.parent;
		
		int roleId=GameRecordUtil.GetInt("RoleID");
		HeroData heroData= ConfigManager.Instance.GetHeroConfig(roleId);
		// RoleID is 1-based here: role 1 uses element 0 of PlayerList_1.
		curPlayer = Instantiate( ConfigManager.Instance.PlayerList_1[roleId - 1],pos,rot) as GameObject;   
		curPlayer.SetActive(true);
		curPlayer.transform.parent=parent;
		// The new object is renamed so that later lookups by the name Player find it.
		curPlayer.transform.name="Player";

		// The controller is created only on the first call, and later role changes reuse it.
		if (null == touch) {
			touch= Instantiate (Resources.Load ("EasyTouch", typeof(GameObject)), pos, rot) as GameObject;   
		 	touch.transform.parent = parent;
			touch.SetActive (false);
		}

		// For role 3 only, the model referenced by the Game Complete trigger has its
		// texture_xionger texture replaced.
		if (roleId == 3) {
			GameObject gameComplete = GameObject.Find("Game Complete");
			if(gameComplete)
			{
				GameObject xiongEr = gameComplete.GetComponent<GameCompleteTrigger>().xiongEr;
				Texture2D texture=Resources.Load("texture/chr/texture_xiongda",typeof(Texture2D)) as Texture2D;
				changeTexture(xiongEr.transform,"texture_xionger",texture);
			}
		}
		CameraControl.self.SetTarget (curPlayer);
		Destroy(defaultPlayer);
		if (RiderManager.instance.IsRidering) {
			PlayerControl.self.SetRideParents();
		}
	}

	public static void InitTestPlayer()
	{
		WDebug.WLog("InitTestPlayer初始化角色");
		GameObject defaultPlayer=GameObject.Find("Player");
		Vector3 pos=defaultPlayer.transform.position;
		Quaternion rot=defaultPlayer.transform.rotation;
		Transform parent=defaultPlayer.transform.parent;
		
		string resPath = "prefab/chr/Player_XD";

		
		curPlayer = Instantiate(Resources.Load(resPath, typeof(GameObject)),pos,rot) as GameObject;   
		curPlayer.SetActive(true);
		curPlayer.transform.parent=parent;
		curPlayer.transform.name="Player";

		if (null == touch) {
			touch= Instantiate (Resources.Load ("EasyTouch", typeof(GameObject)), pos, rot) as GameObject;   
			touch.transform.parent = parent;
		}
		CameraControl.self.SetTarget (curPlayer);
		Destroy(defaultPlayer);
	}
	
	public static void ChangeRole(int roleId)
	{

        PetControl.instance.DestroyCurrentPet();
		ZPStudio.TSingleton<TmpRecordMgr>.Instance.OldRoleId = GameRecordUtil.GetInt("RoleID");
		ZPStudio.TSingleton<TmpRecordMgr>.Instance.OldHp = PlayerControl.self.RealHP;

        // Pet ID and level are read before the role switch so that the pet can be restored
        // afterwards.
        int petId = PetControl.instance.curPetId;
        int petLevel = PetControl.instance.curPetLevel;

		GameRecordUtil.SetInt ("RoleID", roleId);

		ZPStudio.TSingleton<TmpRecordMgr>.Instance.ChangeRoleId = GameRecordUtil.GetInt("RoleID");


		initPlayer();

		if(PlayerControl.self.isUseHammer)
		{
			PlayPanel.self.AttackImage.spriteName = "chuizi";
		}else{
			PlayPanel.self.AttackImage.spriteName = "榛果";
		}
		PlayPanel.self.AttackImage.MakePixelPerfect();

        // The pet comes back only when both values are positive.
        if (petId > 0 && petLevel > 0)
        {
            PetControl.instance.ChangePet(petId, petLevel);
        }
	}
	
	public static void changeTexture(Transform tran, string oldTextureName, Texture2D newTexture)
	{
		// Depth-first search: a matching renderer gets the new texture and its children are not
		// visited, while a non-matching object has every child searched. If a parent and its child
		// both use the old texture, only the parent changes.
		if (tran.GetComponent<Renderer>() != null &&
		    tran.GetComponent<Renderer>().material != null &&
		    tran.GetComponent<Renderer>().material.mainTexture != null &&
		    tran.GetComponent<Renderer>().material.mainTexture.name == oldTextureName) {
			tran.GetComponent<Renderer>().material.mainTexture = newTexture;
		} else {
			for (int i = 0; i < tran.childCount; i++) {
				changeTexture(tran.GetChild(i),oldTextureName,newTexture);
			}
		}
	}

	public static GameObject getPlayer(){
		return curPlayer;
	}
}
