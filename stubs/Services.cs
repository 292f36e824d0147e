// Stand-ins for the outside services the game calls, which are not rebuilt: the platform SDK (player
// id, mail, customer service, codes, ranking), the ad SDK (answers played), the app store's restore
// (restores nothing unless a test's own call gave it a product), the agreement web pages and the
// analytics client (entries are buffered until Flush writes them out). Each keeps its own state and
// logs what it was asked.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AldeniaSDK
{
	public string uid = string.Empty;
	public int unReadMailCount;

	public string GetUID() { return uid; }

	public bool IsCP() { return false; }

	public int GetUnReadMailCount() { return unReadMailCount; }

	public void OpenKefu() { Debug.Log("AldeniaSDK.OpenKefu"); }

	public void OpenMailPage() { Debug.Log("AldeniaSDK.OpenMailPage"); }

	public void OpenCDKey() { Debug.Log("AldeniaSDK.OpenCDKey"); }

	public void openRank() { Debug.Log("AldeniaSDK.openRank"); }
}

public enum PushType { 视频成功率推送 }

public enum AdPlayResultCode { 未知, VIP跳过, 其他广告在展示, 广告冷却中, 跳过, 超出频控top, 无可用数据 }

public static class GMGSDK
{
	public delegate void AdCallBack(bool isSuccess, PushType type, AdPlayResultCode result, string message);

	public static void ShowAdAndVideo(int position, AdCallBack callBack)
	{
		Debug.Log("GMGSDK.ShowAdAndVideo " + position);
		callBack(true, PushType.视频成功率推送, AdPlayResultCode.未知, string.Empty);
	}
}

public class IOSPaymentManager
{
	public static IOSPaymentManager instance = new IOSPaymentManager();

	/// <summary>
	/// Products bought earlier; empty unless a test's own call adds one.
	/// </summary>
	public List<string> purchased = new List<string>();

	public void restoreCompletedTransactions(Action<bool, int, string> callBack)
	{
		Debug.Log("IOSPaymentManager.restoreCompletedTransactions");
		foreach (string product in purchased)
			callBack(true, 0, product);
	}
}

namespace UserAgent
{
	public static class UserJumpAPI
	{
		public static void jumpUserServerPage() { Debug.Log("UserJumpAPI.jumpUserServerPage"); }

		public static void jumpUserprivacyPage() { Debug.Log("UserJumpAPI.jumpUserprivacyPage"); }
	}
}

public class LogSender
{
	public void sendPageLog(int type, string page, string action, string remark)
	{
		LogPageManager.Instance.buffer.Add(string.Join("|", type, page, action, remark));
	}

	public void sendPaymentLog(ChargeID chargeId)
	{
		LogPageManager.Instance.buffer.Add("pay|" + chargeId);
	}
}

public class LogPageManager
{
	public static LogPageManager Instance = new LogPageManager();

	public List<string> buffer = new List<string>();

	public void Flush()
	{
		foreach (string entry in buffer)
			Debug.Log("LogPageManager: " + entry);
		buffer.Clear();
	}
}
