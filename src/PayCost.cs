/// <summary>
/// A billing point's price and what it sells: a pet, or an amount of one currency.
/// </summary>
public class PayCost
{
	public ChargeID chargeId;
	public int yuan;
	public int petId;
	public UICurrencyType currency;
	public int amount;

	public int GetYuan()
	{
		return yuan;
	}
}
