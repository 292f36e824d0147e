using System;
using UnityEngine;
using ZPStudio;

public class JavaInterface : MonoBehaviour
{
	public delegate void OnPaymentResult();

	private void Awake()
	{
		UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
		PaymentSDK.getInstance().PaymentSDKOnCreat();
	}

	public void handleResult(string result)
	{
		Log.Error("JavaInterface___result = {0}", new object[]
		{
			result
		});
		int result2 = int.Parse(result);
		TSingleton<PaymentManager>.Instance.onPaymentResult(result2);
	}
}
