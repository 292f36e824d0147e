/*
 * Plain data for the pet screen: PetUI holds the parts of one pet view and PetPosition holds a
 * single position. The enums list the view's places and the callback kinds, which GiftBagPanel's
 * payment sets.
 */
using System;
using UnityEngine;

/// <summary>
/// One pet view of the pet screen.
/// </summary>
[Serializable]
public class PetUI
{
	public GameObject petGo;
	public UILabel petName;
	public UILabel petSkill;
	public Transform petModelParent;
	public UILabel petLevelText;
	public UISprite petLevel;
	public GameObject BtnGo;
	public GameObject petBg;
}

[Serializable]
public class PetPosition
{
	public Vector3 petPosition;
}

public enum PetLocalPos
{
	左边,
	右边,
	中间,
}

public enum CallBackType
{
	None,
	购买,
	升级,
	一键满级,
	宠物礼包,
}
