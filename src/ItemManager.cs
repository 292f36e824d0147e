public class ItemManager
{
	/// <summary>
	/// Pet items follow the pet ids from 101.
	/// </summary>
	public int PetId2ItemId(int petId)
	{
		return 100 + petId;
	}
}
