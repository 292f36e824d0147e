/*
 * Wraps static calls into an Android Java payment class, reached through a lazily built singleton.
 * PaymentSDKOnCreat or InitPaymentSDK must run first, because they create the Java class handle
 * that most other methods call. Each of those two has its own flag, so a repeat call only logs a
 * warning. Off Android, every method except IsSpecialUser skips Java and returns a fixed default
 * or does nothing.
 */
using UnityEngine;
using ZPStudio;

public class PaymentSDK
{
	private static PaymentSDK mInstance = null;
	/// <summary>
	/// Null until PaymentSDKOnCreat or InitPaymentSDK runs on Android.
	/// </summary>
	private AndroidJavaClass mJavaPayClass;
	/// <summary>
	/// The flags are separate, so each setup method makes its Java call once, and both can run.
	/// </summary>
	private bool isCreated = false;
	private bool isInit = false;


	public static PaymentSDK getInstance()
	{
		if (mInstance == null)
		{
			mInstance = new PaymentSDK();
		}
		return mInstance;
	}


	public void PaymentSDKOnCreat()
	{
		// The flag is set before the platform check, so a second call on any platform only warns.
		if (isCreated)
		{
			Log.Warning("PaymentSDK___init already");
			return;
		}
		isCreated = true;
		if (Application.platform == RuntimePlatform.Android)
		{
			mJavaPayClass = new AndroidJavaClass("com.dorteza.PaymentSdkV2.PaymentJoy");

			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject thisActivity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					// Passes the current Unity activity to Java; the using blocks dispose the Java
					// references afterwards.
					mJavaPayClass.CallStatic("onCreate", new object[]{thisActivity});
				}
			}
		}
	}


	public void InitPaymentSDK()
	{
		if (isInit)
		{
			Log.Warning("PaymentSDK___init already");
			return;
		}
		isInit = true;
		if (Application.platform == RuntimePlatform.Android)
		{
			// Builds a fresh handle, replacing any from PaymentSDKOnCreat, then calls initSdk and
			// shows HintPanel once that call returns.
			mJavaPayClass = new AndroidJavaClass("com.dorteza.PaymentSdkV2.PaymentJoy");
			WDebug.WLog("InitPaymentSDK_Start");
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				WDebug.WLog("InitPaymentSDK_Success");
				using (AndroidJavaObject thisActivity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					mJavaPayClass.CallStatic("initSdk", new object[]{thisActivity});
					WDebug.WLog("SDK初始化打开");
					HintPanel.Show();
				}
			}
		}
	}

	public bool isHaveInternet
	{
		get
		{
			// Needs mJavaPayClass set on Android; elsewhere a connection is assumed.
			if (Application.platform == RuntimePlatform.Android)
			{
				using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				{
					using (AndroidJavaObject thisActivity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
					{
						return mJavaPayClass.CallStatic<bool>("IsHaveInternet", new object[]{thisActivity});
					}
				}
			}
			return true;
		}
	}

	public bool IsDianXin()
	{
		// Off Android, both carrier checks return false.
		if (Application.platform == RuntimePlatform.Android)
		{
			return mJavaPayClass.CallStatic<bool>("isCT", new object[]{});
		}
		return false;
	}


	public bool IsYiDong()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			return mJavaPayClass.CallStatic<bool>("isCMuser", new object[]{});
		}
		return false;
	}

	public void onPause()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject thisActivity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					mJavaPayClass.CallStatic("pause", new object[]{thisActivity});
				}
			}
		}
	}

	/// <summary>
	/// Returns nothing. PaymentManager instead waits for onPaymentResult, which
	/// JavaInterface.handleResult and the two callbacks below invoke. Off Android nothing is sent.
	/// </summary>
	public void startPayment(ChargeID _chargeIndex)
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			mJavaPayClass.CallStatic("doCharge", new object[]{(int)_chargeIndex});
		}
	}

	/// <summary>
	/// Ignores its arguments and reports success.
	/// </summary>
	private void succeccCallBack(bool result, int chargeId, string productIdentifier)
	{
		TSingleton<PaymentManager>.Instance.onPaymentResult(PaymentResultCode.PAYMENT_SUCCESS);
	}

	/// <summary>
	/// Ignores the string and reports failure.
	/// </summary>
	private void failCallBack(string obj)
	{
		TSingleton<PaymentManager>.Instance.onPaymentResult(PaymentResultCode.PAYMENT_FAILED);
	}

	/// <summary>
	/// Off Android, every charge reads as PAYMENT_SUCCESS.
	/// </summary>
	public int getResult(ChargeID chargeIndex)
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			return mJavaPayClass.CallStatic<int>("getResult", new object[]{(int)chargeIndex});
		}
		return PaymentResultCode.PAYMENT_SUCCESS;
	}

	public void exitGame()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject thisActivity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					mJavaPayClass.CallStatic("exitGame", new object[]{thisActivity});
				}
			}
		}
	}


	public bool haveMoreGame()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			return mJavaPayClass.CallStatic<bool>("haveMoreGame", new object[]{});
		}
		return false;
	}


	public void startMoreGame()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject thisActivity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					mJavaPayClass.CallStatic("startMoreGame", new object[]{thisActivity});
				}
			}
		}
	}

	public string getHelpStr()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			return mJavaPayClass.CallStatic<string>("gethelpstr", new object[]{});
		}
		return string.Empty;
	}


	public string getAboutStr()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			return mJavaPayClass.CallStatic<string>("getaboutstr", new object[]{});
		}
		return string.Empty;
	}


	public bool isMusic()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			return mJavaPayClass.CallStatic<bool>("isMusicon", new object[]{});
		}
		return true;
	}


	/// <summary>
	/// Calls a method on the activity itself, so mJavaPayClass is not needed; off Android it
	/// returns 1 by reusing PAYMENT_SUCCESS.
	/// </summary>
	public int getVersionCode()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject thisActivity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					return thisActivity.Call<int>("getApkVersionCode", new object[]{});
				}
			}
		}
		return PaymentResultCode.PAYMENT_SUCCESS;
	}

	/// <summary>
	/// Same pattern: an activity method on Android, 1 elsewhere.
	/// </summary>
	public int openInternet()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject thisActivity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					return thisActivity.Call<int>("toggleMobileData", new object[]{});
				}
			}
		}
		return PaymentResultCode.PAYMENT_SUCCESS;
	}



	public void interstitialAd()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject thisActivity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					mJavaPayClass.CallStatic("interstitialAd", new object[]{});
				}
			}
		}
	}

	public void setHandleName(string name)
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			mJavaPayClass.CallStatic("setHandleName", new object[]{ name});
		}
	}

	/// <summary>
	/// Tests for the handle instead of the platform, and falls back to UIManager.isSpecialUser when
	/// none exists.
	/// </summary>
	public bool IsSpecialUser()
	{
		WDebug.WLog("进入是否是特殊用户判断");
		if (mJavaPayClass != null)
		{
			// The logged value comes from a separate getBwc call, not the one returned below.
			WDebug.WLog("mJavaPayClass.CallStatic<bool>(getBwc)" + mJavaPayClass.CallStatic<bool>("getBwc", new object[]{}));
			return mJavaPayClass.CallStatic<bool>("getBwc", new object[]{});
		}
		WDebug.WLog("mJavaPayClass == null");
		WDebug.WLog("UIManager.isSpecialUser" + UIManager.isSpecialUser);
		return UIManager.isSpecialUser;
	}
}
