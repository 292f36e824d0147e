// Stand-in for Unity's Java bridge and the two Java classes the game calls through it: the
// carrier-billing SDK (com.dorteza.PaymentSdkV2.PaymentJoy) and Unity's Android player
// (com.unity3d.player.UnityPlayer and its activity). A class is found by its Java name; calls go to
// the C# stand-in's method of the same name. The billing stand-in bills nothing: a charge answers
// unpaid ("2") to handleResult on the next frame, as the SDK does through UnitySendMessage.
using System;
using UnityEngine;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		internal Type type;
		internal object target;

		internal AndroidJavaObject() { }

		internal AndroidJavaObject(object target)
		{
			this.target = target;
			type = target.GetType();
		}

		internal object Run(object instance, string methodName, object[] args)
		{
			return type.GetMethod(methodName).Invoke(instance, args);
		}

		public T Call<T>(string methodName, params object[] args) { return (T)Run(target, methodName, args); }

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { type = Type.GetType(className); }

		public void CallStatic(string methodName, params object[] args) { Run(null, methodName, args); }

		public T CallStatic<T>(string methodName, params object[] args) { return (T)Run(null, methodName, args); }

		public T GetStatic<T>(string fieldName) { return (T)type.GetField(fieldName).GetValue(null); }
	}
}

namespace com.unity3d.player
{
	public static class UnityPlayer
	{
		public static AndroidJavaObject currentActivity = new AndroidJavaObject(new UnityPlayerActivity());
	}

	public class UnityPlayerActivity
	{
		public int getApkVersionCode() { return 1; }

		public int toggleMobileData()
		{
			Debug.Log("UnityPlayer.toggleMobileData");
			return 1;
		}
	}
}

namespace com.dorteza.PaymentSdkV2
{
	public static class PaymentJoy
	{
		/// <summary>
		/// Unpaid unless a test's own call sets it.
		/// </summary>
		public static bool pays;

		private static string handleName = "JavaInterface";

		private static void Asked(string what) { Debug.Log("PaymentJoy." + what); }

		public static void onCreate(AndroidJavaObject activity) { Asked("onCreate"); }

		public static void initSdk(AndroidJavaObject activity) { Asked("initSdk"); }

		public static void pause(AndroidJavaObject activity) { Asked("pause"); }

		public static void setHandleName(string name) { handleName = name; }

		public static void doCharge(int chargeId)
		{
			Asked("doCharge " + chargeId);
			Host.SendMessage(handleName, "handleResult", pays ? "1" : "2");
		}

		public static int getResult(int chargeId) { return pays ? 1 : 2; }

		public static void exitGame(AndroidJavaObject activity)
		{
			Asked("exitGame");
			Host.quit = true;
		}

		public static bool IsHaveInternet(AndroidJavaObject activity) { return Application.internetReachability != NetworkReachability.NotReachable; }

		public static bool isMusicon() { return true; }

		public static bool haveMoreGame() { return false; }

		public static void startMoreGame(AndroidJavaObject activity) { Asked("startMoreGame"); }

		public static bool getBwc() { return false; }

		public static bool isCT() { return false; }

		public static bool isCMuser() { return false; }

		public static string gethelpstr() { return string.Empty; }

		public static string getaboutstr() { return string.Empty; }

		public static void interstitialAd() { Asked("interstitialAd"); }
	}
}
