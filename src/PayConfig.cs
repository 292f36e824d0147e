/// <summary>
/// Holds the lifetime spend threshold checkLimit tests; setFreeVersion lowers it to zero.
/// </summary>
public class PayConfig
{
	public static int limitPrice = 30;

	public static void setFreeVersion()
	{
		PayConfig.limitPrice = 0;
	}
}
