/// <summary>
/// The currencies. Other values are casts used as tags of what a change was for.
/// </summary>
public enum UICurrencyType
{
	Coin,
	Diamond,
}
