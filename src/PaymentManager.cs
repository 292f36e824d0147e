/*
 * Runs one payment at a time. StartPayment pauses game time, stores the charge, callbacks and
 * data, and asks PaymentSDK to charge. onPaymentResult then restores time, records the success or
 * failure, calls back, and clears the waiting flag. On the Windows player, success is reported at
 * once without the SDK.
 */
using UnityEngine;
using UnityEngine.Events;
using ZPStudio;

public class PaymentManager : TSingleton<PaymentManager>
{
	public delegate void PaymentCallback(ChargeID id, bool isSuccess, object data);

	private bool isWaitingForResult;

	private ChargeID mCurChargeId = ChargeID.None;

	private float timeScale;

	private PaymentManager.PaymentCallback mCallBack;

	private object mData;

	private UnityAction successCallBack;

	public bool isPay = false;
	public void StartPayment(ChargeID chargeId, PaymentManager.PaymentCallback call = null, object data = null, UnityAction successCall = null)
	{
		// A second request while one is pending is dropped silently, and its callback is never
		// called.
		if (isWaitingForResult)
		{
			return;
		}
		isPay = true;
		isWaitingForResult = true;
		// The prior time scale is saved so onPaymentResult can restore it; until a result arrives
		// the game stays paused.
		timeScale = Time.timeScale;
		Time.timeScale = 0f;
		mCurChargeId = chargeId;
		mCallBack = call;
		mData = data;
		successCallBack = successCall;

        if (Application.platform == RuntimePlatform.WindowsPlayer)  // dev code for windows
        {
            onPaymentResult(PaymentResultCode.PAYMENT_SUCCESS);
        }
        else
        {
            WDebug.WLog("计费点购买");
            PaymentSDK.getInstance().startPayment(chargeId);
        }
	}

	public void onPaymentResult(int result)
	{
		Log.Info("Pay___onPaymentResult, result = {0}", result);
		Time.timeScale = timeScale;

		if (result == PaymentResultCode.PAYMENT_SUCCESS)
		{
			WDebug.WLog("计费成功");
			PaymentHandle.OnPaymentSuccess(mCurChargeId, successCallBack);
			TSingleton<LogSender>.Instance.sendPaymentLog(mCurChargeId);

			PayStatistics.Instance.saveCost(mCurChargeId);
		}
		else
		{
			WDebug.WLog("计费失败");
			PaymentHandle.OnPaymentFailed(mCurChargeId);
		}
		// The callback hears failures too, through its isSuccess argument.
		if (mCallBack != null)
		{
			mCallBack(mCurChargeId, result == PaymentResultCode.PAYMENT_SUCCESS, mData);
		}
		isWaitingForResult = false;
	}
}
