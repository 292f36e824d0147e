using UnityEngine;

/// <summary>
/// The pet that follows the player in a level.
/// </summary>
public class PetControl : MonoBehaviour
{
	public static PetControl instance;

	public int curPetId;
	public int curPetLevel;

	private GameObject curPet;

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Removes the pet; its id and level stay for ChangePet.
	/// </summary>
	public void DestroyCurrentPet()
	{
		if (curPet != null)
		{
			Destroy(curPet);
		}
	}

	public void ChangePet(int petId, int petLevel)
	{
		DestroyCurrentPet();
		curPetId = petId;
		curPetLevel = petLevel;
		curPet = Pet_Manager.CreatPet(petId, Pet_Manager.GetPetRelayLevelByLvele(petLevel));
		curPet.transform.parent = transform;
		curPet.SetActive(true);
	}
}
