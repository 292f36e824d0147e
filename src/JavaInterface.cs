/*
 * Unity component that survives scene loads, starts PaymentSDK on Awake, and forwards numeric
 * result strings to PaymentManager.onPaymentResult.
 */
using System;
using UnityEngine;
using ZPStudio;

public class JavaInterface : MonoBehaviour
{
	public delegate void OnPaymentResult();

	private void Awake()
	{
		DontDestroyOnLoad(gameObject);
		PaymentSDK.getInstance().PaymentSDKOnCreat();
	}

	public void handleResult(string result)
	{
		Log.Error("JavaInterface___result = {0}", result);
		TSingleton<PaymentManager>.Instance.onPaymentResult(int.Parse(result));
	}
}
