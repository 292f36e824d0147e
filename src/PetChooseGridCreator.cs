using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The pet list of the pet screen: one grid item a pet.
/// </summary>
public class PetChooseGridCreator : MonoBehaviour
{
	private List<PetChooseGridItem> list = new List<PetChooseGridItem>();

	public List<PetChooseGridItem> GetList()
	{
		return list;
	}

	public void CreateGrids()
	{
		for (int i = 1; i <= Pet_Manager.PetCount; i++)
		{
			GameObject grid = new GameObject("Pet" + i);
			grid.transform.parent = transform;
			PetChooseGridItem item = grid.AddComponent<PetChooseGridItem>();
			item.petId = i;
			item.foreGround = new GameObject("ForeGround");
			item.foreGround.transform.parent = grid.transform;
			item.foreGround.SetActive(false);
			list.Add(item);
		}
	}

	/// <summary>
	/// The pet goes to fight.
	/// </summary>
	public void SetChoosePet(int petId)
	{
		Pet_Manager.SetCurPet(petId);
	}
}
