using UnityEngine.Events;

/// <summary>
/// What a paid billing point grants.
/// </summary>
public class PaymentHandle
{
	/// <summary>
	/// A pet point owns its pet at level 1, a pack adds its currency, and the all-pet gift owns every
	/// pet; then the callback runs.
	/// </summary>
	public static void OnPaymentSuccess(ChargeID chargeId, UnityAction successCallBack)
	{
		PayCost cost = ConfigManager.Instance.GetPayConfig(chargeId);
		if (chargeId == ChargeID.宠物礼包)
		{
			for (int i = 1; i <= Pet_Manager.PetCount; i++)
			{
				if (Pet_Manager.GetPetLevel(i) < 1)
					Pet_Manager.SetPetLevel(i, 1);
			}
			GameRecordUtil.SetInt("PetGift", 1);
		}
		else if (cost.petId > 0)
		{
			Pet_Manager.SetPetLevel(cost.petId, 1);
		}
		else
		{
			GameRecordUtil.AddCurrency(cost.currency, cost.amount, cost.currency);
		}
		if (successCallBack != null)
		{
			successCallBack();
		}
	}

	public static void OnPaymentFailed(ChargeID chargeId)
	{
		UITipsShow.self.showAlertTip("支付失败");
	}
}
