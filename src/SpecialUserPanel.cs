using UnityEngine.Events;
using ZPStudio;

/// <summary>
/// A special user's purchase: the payment of that point, then the action once it is paid.
/// </summary>
public class SpecialUserPanel
{
	public static void Show(int itemId, ChargeID chargeId, UnityAction action, int tag, int count)
	{
		WDebug.WLog("特殊用户购买:" + itemId + " x" + count + " (" + tag + ")");
		TSingleton<PaymentManager>.Instance.StartPayment(chargeId, null, null, action);
	}
}
