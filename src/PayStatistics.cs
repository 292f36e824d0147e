/*
 * Keeps the player's paid totals in PlayerPrefs so they persist between runs. saveCost prices a
 * charge and adds it to the lifetime and daily sums, and checkLimit compares the lifetime sum with
 * PayConfig.limitPrice.
 */
using System;
using UnityEngine;

public class PayStatistics
{
	private static PayStatistics instance = null;

	public static PayStatistics Instance
	{
		get
		{
			if (PayStatistics.instance == null)
			{
				PayStatistics.instance = new PayStatistics();
			}
			return PayStatistics.instance;
		}
	}

	public bool checkLimit()
	{
		return this.TotalPrice >= PayConfig.limitPrice;
	}

	public void saveCost(ChargeID chargeId)
	{
		PayCost payConfig = ConfigManager.Instance.GetPayConfig(chargeId);
		if (payConfig == null)
		{
			ZPStudio.Log.Error("Get Charge Config error. chargeId = {0}", (int)chargeId);
			return;
		}
		int yuan = payConfig.GetYuan();
		this.TotalPrice += yuan;
		// This key holds the day of month of the last payment, so a payment on the 5th followed by
		// one on the 6th restarts DailyPay at the new price.
		int payDay = PlayerPrefs.GetInt("DailyPay_Total", 0);
		if (payDay != DateTime.Now.Day)
		{
			PlayerPrefs.SetInt("DailyPay_Total", DateTime.Now.Day);
			this.DailyPay = yuan;
		}
		else
		{
			this.DailyPay += yuan;
		}
	}

	public int TotalPrice
	{
		get
		{
			return PlayerPrefs.GetInt("totalPay", 0);
		}
		set
		{
			PlayerPrefs.SetInt("totalPay", value);
		}
	}

	public int DailyPay
	{
		get
		{
			return PlayerPrefs.GetInt("DailyPay", 0);
		}
		set
		{
			PlayerPrefs.SetInt("DailyPay", value);
		}
	}
}
