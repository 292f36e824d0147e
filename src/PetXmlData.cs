/// <summary>
/// A pet at one relay level: its name, its skill and the Resources path of its model.
/// </summary>
public class PetXmlData
{
	public string name;
	public string skill;
	public string model;
}
