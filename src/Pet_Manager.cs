using UnityEngine;

/// <summary>
/// The pets' saved levels (0 = not owned) and the pet that fights (0 = none).
/// </summary>
public class Pet_Manager
{
	public const int PetCount = 8;
	public const int PetMaxLevel = 9;

	public static int GetPetLevel(int petId)
	{
		return GameRecordUtil.GetInt("PetLevel" + petId);
	}

	public static void SetPetLevel(int petId, int level)
	{
		GameRecordUtil.SetInt("PetLevel" + petId, level);
	}

	public static int GetCurPet()
	{
		return GameRecordUtil.GetInt("CurPet");
	}

	public static void SetCurPet(int petId)
	{
		GameRecordUtil.SetInt("CurPet", petId);
	}

	/// <summary>
	/// 1 to 3 (B, A, S); a pet not owned reads 1.
	/// </summary>
	public static int GetPetRelayLevel(int petId)
	{
		return GetPetRelayLevelByLvele(GetPetLevel(petId));
	}

	/// <summary>
	/// Levels 1-3 are B, 4-6 A, 7-9 S.
	/// </summary>
	public static int GetPetRelayLevelByLvele(int level)
	{
		return System.Math.Clamp((level + 2) / 3, 1, 3);
	}

	public static GameObject CreatPet(string model)
	{
		return Object.Instantiate(Resources.Load(model, typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
	}

	public static GameObject CreatPet(int petId, int relayLevel)
	{
		return CreatPet(ConfigManager.Instance.GetPetConfig(petId, relayLevel).model);
	}

	public static bool IsGetAllPet()
	{
		for (int i = 1; i <= PetCount; i++)
		{
			if (GetPetLevel(i) < 1)
				return false;
		}
		return true;
	}
}
