/*
 * Plays ad videos and limits the ones with negative VideoPosition values to a daily count. That
 * count is kept in PlayerPrefs under the enum name, capped by VideoCount, and cleared by
 * ResetVideoCount when the stored day of year changes. On Android the SDK callback reports success
 * or failure: the matching caller callback runs at most once, tips appear only for the 视频成功率推送
 * push type, and only that type adds to the count. On other platforms the video counts as played
 * at once, and the count rises only for negative positions.
 */
using System;
using UnityEngine;

public class PlayerVideoManager
{
    public const string SaveDay = "NowDateDay";

    /// <summary>
    /// Indexed by -position - 1, so -1 maps to 0 and -2 maps to 1; each allows 5 plays a day.
    /// </summary>
    private static int[] VideoCount = new int[] { 5, 5 };
    /// <summary>
    /// 播放视频
    /// </summary>
    /// <param name="position">广告类型位置</param>
    /// <param name="successCallBack">播放成功回调</param>
    /// <param name="failBack">播放失败回调</param>
    public static void PlayVideoAds(VideoPosition position, VideoSuccessCallBack successCallBack, VideoFailCallBack failBack = null)
    {
        // Only negative positions are limited; for example, 死亡复活视频 (-2) is blocked once its stored
        // count reaches VideoCount[1], which is 5.
        if ((int)position < 0 && GetCurVideoCount(position) >= VideoCount[(int)position * -1 - 1])
        {
            UITipsShow.self.showAlertTip("当天没有可播放的视频了,请明天再来");
            return;
        }
        WDebug.WLog("播放广告");

        if (Application.platform == RuntimePlatform.Android)
        {
            WDebug.WLog("进入安卓逻辑");
            GMGSDK.ShowAdAndVideo((int)position, (isSuccess, type, result, a) =>
            {
                WDebug.WLog("进入广告逻辑");
                if (isSuccess) //播放成功的逻辑
                {
                    WDebug.WLog("播放成功" + type);

                    // The callback is cleared after use, so a second success report from the SDK
                    // cannot run it again.
                    if (successCallBack != null)
                    {
                        successCallBack();
                        successCallBack = null;
                    }
                    else
                    {
                        if (type == PushType.视频成功率推送) //打点广告不发生任何东西
                        {
                            UITipsShow.self.showAlertTip("播放成功");
                        }
                    }

                    if (type == PushType.视频成功率推送)
                    {
                        //提交成功次数
                        SetCurVideoCount(position);
                    }
                }
                else //播放失败分析失败原因，同时播放失败回调
                {
                    WDebug.WLog("二傻子播放失败" + type);
                    // The result codes only log a message, or show a tip for two codes when the
                    // report is the push type.
                    switch (result)
                    {
                        case AdPlayResultCode.VIP跳过:
                            WDebug.WLog("VIP跳过");
                            break;
                        case AdPlayResultCode.其他广告在展示:
                            if (type == PushType.视频成功率推送)
                            {
                                UITipsShow.self.showAlertTip("其他广告播放中，请稍后重试");
                            }
                            break;
                        case AdPlayResultCode.广告冷却中:
                            WDebug.WLog("CD");
                            break;
                        case AdPlayResultCode.跳过:
                            WDebug.WLog("跳过");
                            break;
                        case AdPlayResultCode.超出频控top:
                            if (type == PushType.视频成功率推送)
                            {
                                UITipsShow.self.showAlertTip("当天没有可播放的视频了");
                            }
                            break;
                        case AdPlayResultCode.无可用数据:
                            WDebug.WLog("无数据");
                            break;
                        case AdPlayResultCode.未知:
                            WDebug.WLog("未知");
                            break;
                    }
                    // Each failure report runs failBack at most once, or shows the failure tip for
                    // the push type when no failBack was given.
                    if (failBack != null)
                    {
                        failBack();
                        failBack = null;
                    }
                    else
                    {
                        if (type == PushType.视频成功率推送)
                        {
                            UITipsShow.self.showAlertTip("播放失败");
                        }
                    }
                }
            });
        }
        else
        {
            WDebug.WLog("进入编辑器播放逻辑");
            // Outside Android there is no ad; success is reported immediately.
            if (successCallBack != null)
            {
                successCallBack();
                successCallBack = null;
            }
            else
            {
                UITipsShow.self.showAlertTip("播放成功");
            }

            if ((int)position < 0)
            {
                //提交成功次数
                SetCurVideoCount(position);
            }
        }
    }

    public static int GetCurVideoCount(VideoPosition pos)
    {
        // The key is the enum name as text, and PlayerPrefs returns 0 for a key that is not
        // stored, so a new day starts at 0.
        return PlayerPrefs.GetInt("" + pos);
    }

    private static void SetCurVideoCount(VideoPosition pos)
    {
        int count = GetCurVideoCount(pos);
        ++count;
        PlayerPrefs.SetInt("" + pos, count);
    }

    /// <summary>
    /// 清空视频播放的次数
    /// </summary>
    public static void ResetVideoCount()
    {
        // Only the day-of-year number is compared: a stored 40 with today being 41 resets both
        // limited counters.
        if (!PlayerPrefs.HasKey(SaveDay) || PlayerPrefs.GetInt(SaveDay) != System.DateTime.Now.DayOfYear)
        {
            PlayerPrefs.SetInt(SaveDay, System.DateTime.Now.DayOfYear);
            PlayerPrefs.SetInt("" + VideoPosition.死亡复活视频, 0);
            PlayerPrefs.SetInt("" + VideoPosition.选人界面获得钻石视频, 0);
        }

    }

    /// <summary>
    /// Negative values index VideoCount and count against the daily limit; positive values never
    /// do.
    /// </summary>
    public enum VideoPosition
    {
        选人界面获得钻石视频 = -1,
        死亡复活视频 = -2,
        主界面插频 = 1,
        选人界面插频 = 2,
        暂停界面插频 = 3,

    }

    public delegate void VideoSuccessCallBack();

    public delegate void VideoFailCallBack();
}
