using System;
using UnityEngine;
using UnityEngine.Events;
using ZPStudio;

/// <summary>
/// The saved game: numbers, music and effect volume, currencies and role levels.
/// </summary>
public class GameRecordUtil
{
	/// <summary>
	/// Raised with the new music volume.
	/// </summary>
	public static event Action<float> MusicEvent;

	public static int GetInt(string key)
	{
		// A new save starts as role 1, since role ids are 1-based.
		return PlayerPrefs.GetInt(key, key == "RoleID" ? 1 : 0);
	}

	public static void SetInt(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
	}

	public static float MusicVolumn
	{
		get { return PlayerPrefs.GetFloat("MusicVolumn", 1f); }
		set
		{
			PlayerPrefs.SetFloat("MusicVolumn", value);
			if (MusicEvent != null)
			{
				MusicEvent(value);
			}
		}
	}

	public static float EffectVolumn
	{
		get { return PlayerPrefs.GetFloat("EffectVolumn", 1f); }
		set { PlayerPrefs.SetFloat("EffectVolumn", value); }
	}

	public static int GetCurrency(UICurrencyType type)
	{
		return GetInt("Currency" + type);
	}

	/// <summary>
	/// The tag tells what the change was for.
	/// </summary>
	public static void AddCurrency(UICurrencyType type, int amount, UICurrencyType tag)
	{
		SetInt("Currency" + type, GetCurrency(type) + amount);
		WDebug.WLog("货币变化:" + type + " " + amount + " (" + (int)tag + ")");
	}

	/// <summary>
	/// Spends nothing and returns false when there is not enough.
	/// </summary>
	public static bool CostCurrency(UICurrencyType type, int amount, UICurrencyType tag)
	{
		if (GetCurrency(type) < amount)
		{
			return false;
		}
		AddCurrency(type, -amount, tag);
		return true;
	}

	/// <summary>
	/// Starts the payment of the pack that sells this currency; the callback runs once it is paid.
	/// </summary>
	public static void BuyCurrency(UICurrencyType type, int amount, bool showTip, UnityAction callBack = null, bool isFromGame = false, int tag = 0)
	{
		WDebug.WLog("购买货币:" + type + " " + amount + " (" + tag + ")");
		TSingleton<PaymentManager>.Instance.StartPayment(type == UICurrencyType.Coin ? ChargeID.金币礼包 : ChargeID.钻石礼包, null, null, callBack);
	}

	public static void SetRoleLevel(int roleId, int level)
	{
		SetInt("RoleLevel" + roleId, level);
	}
}
