/*
 * Gift pack panel: ShowGiftManager sets its gift type after showing it, and OnBuy starts the
 * payment for that type.
 */
using UnityEngine;
using ZPStudio;

public class GiftBagPanel : MonoBehaviour
{
	public enum GiftType
	{
		PetAll,
	}

	public static GiftBagPanel self;

	private GiftType giftType;

	void Awake()
	{
		self = this;
	}

	public void SetGiftType(GiftType type)
	{
		giftType = type;
	}

	/// <summary>
	/// 购买礼包: once paid, the pet screen redraws.
	/// </summary>
	public void OnBuy()
	{
		// Only PetAll starts a payment; the callback just sets PetPanelManager.callBackType and
		// grants nothing itself.
		if (giftType == GiftType.PetAll)
		{
			TSingleton<PaymentManager>.Instance.StartPayment(ChargeID.宠物礼包, null, null, () => { PetPanelManager.callBackType = CallBackType.宠物礼包; });
		}
	}
}
