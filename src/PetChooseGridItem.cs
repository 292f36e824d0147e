/*
 * A clicked grid item makes its pet the pet screen's current pet, then redraws that screen.
 */
using UnityEngine;

public class PetChooseGridItem : MonoBehaviour
{
	public int petId;

	[Header("选中高亮")]
	public GameObject foreGround;

	public void OnClick()
	{
		PetPanelManager.curPetID = petId;
		PetPanelManager.instance.UpdateUI();
	}
}
