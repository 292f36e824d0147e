/// <summary>
/// The SDK's billing points. 35 to 40 are the pets sold for money (PetPanelManager.petValue).
/// </summary>
public enum ChargeID
{
	None = 0,
	金币礼包 = 1,
	钻石礼包 = 2,
	宠物礼包 = 3,
	小恶魔 = 35,
	宠物猫 = 36,
	宠物猪 = 37,
	小狮子 = 38,
	小熊猫 = 39,
	宠物兔 = 40,
}
