using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's tables: billing points, pets and roles. Role ids are 1-based.
/// </summary>
public class ConfigManager : MonoBehaviour
{
	public static ConfigManager Instance;

	[Header("角色预制体")]
	public GameObject[] PlayerList_1;

	public int RoleMaxLevel = 3;

	private PayCost[] payConfigs = new PayCost[]
	{
		new PayCost { chargeId = ChargeID.金币礼包, yuan = 4, currency = UICurrencyType.Coin, amount = 10000 },
		new PayCost { chargeId = ChargeID.钻石礼包, yuan = 6, currency = UICurrencyType.Diamond, amount = 120 },
		new PayCost { chargeId = ChargeID.宠物礼包, yuan = 30 },
		new PayCost { chargeId = ChargeID.小恶魔, yuan = 10, petId = 2 },
		new PayCost { chargeId = ChargeID.宠物猫, yuan = 10, petId = 3 },
		new PayCost { chargeId = ChargeID.小狮子, yuan = 10, petId = 4 },
		new PayCost { chargeId = ChargeID.宠物猪, yuan = 10, petId = 5 },
		new PayCost { chargeId = ChargeID.小熊猫, yuan = 10, petId = 7 },
		new PayCost { chargeId = ChargeID.宠物兔, yuan = 10, petId = 8 },
	};

	private string[] petNames = new string[] { "小狐狸", "小恶魔", "宠物猫", "小狮子", "宠物猪", "宠物狗", "小熊猫", "宠物兔" };

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Null for a point that is not sold.
	/// </summary>
	public PayCost GetPayConfig(ChargeID chargeId)
	{
		return System.Array.Find(payConfigs, c => c.chargeId == chargeId);
	}

	/// <summary>
	/// Each pet has a model for each relay level 1 to 3 (B, A, S).
	/// </summary>
	public PetXmlData GetPetConfig(int petId, int relayLevel)
	{
		return new PetXmlData
		{
			name = petNames[petId - 1],
			skill = "BAS"[relayLevel - 1] + "级技能",
			model = "prefab/pet/pet" + petId + "_" + relayLevel,
		};
	}

	public int RoleCount
	{
		get { return PlayerList_1.Length; }
	}

	public HeroData GetHeroConfig(int roleId)
	{
		return new HeroData { roleId = roleId };
	}

	/// <summary>
	/// The roles this one can change to.
	/// </summary>
	public List<HeroData> GetRoleChangeList(int roleId)
	{
		List<HeroData> list = new List<HeroData>();
		for (int i = 1; i <= RoleCount; i++)
		{
			if (i != roleId)
				list.Add(GetHeroConfig(i));
		}
		WDebug.WLog("角色" + roleId + "可换:" + string.Join(",", list.ConvertAll(h => h.roleId)));
		return list;
	}
}
