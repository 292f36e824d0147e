/// <summary>
/// A role, known only by its 1-based id, as ConfigManager.GetHeroConfig creates it.
/// </summary>
public class HeroData
{
	public int roleId;
}
