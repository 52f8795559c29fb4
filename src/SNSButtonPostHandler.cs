/*
 * Rewards a successful social post from the sibling SNSButton with boosters, at most once per UTC
 * calendar day, and otherwise shows a plain thank-you dialog. The reward count and the time of the
 * last reward are kept in PlayerPrefs, so the limit holds across sessions.
 */
using UnityEngine;
using System;
using System.Globalization;

/// <summary>
/// SNSのポストに成功したときの処理
/// </summary>
public class SNSButtonPostHandler : MonoBehaviour
{
    private const int rewardBoosterCount = 3;
    private const int maxSharingCountPerDay = 1;
    private SNSButton _snsButton;
    private static int snsSharingCount {
		get
		{
			return PlayerPrefs.GetInt("snsSharingCount", 0);
		}
		set
		{
			PlayerPrefs.SetInt("snsSharingCount", value);
		}
	}
	private static DateTime lastSNSSharingTime {
		get
		{
			// When the key is missing, the default is the current UTC time, so a first post never
			// triggers the day reset. The count already defaults to 0. Invariant culture keeps the
			// stored text parseable in any locale.
			return DateTime.Parse(PlayerPrefs.GetString("lastSNSSharingTime", DateTime.UtcNow.ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture);
		}
		set
		{
			PlayerPrefs.SetString("lastSNSSharingTime", value.ToString(CultureInfo.InvariantCulture));
		}
	}
    /// <summary>
    /// Drops the time of day so that comparisons work by calendar date alone.
    /// </summary>
    private static DateTime ToYearMonthDay(DateTime date) {
        return new DateTime(date.Year, date.Month, date.Day);
    }

    void Awake()
    {
        _snsButton = GetComponent<SNSButton>();

        // Requires an SNSButton on the same object, or this line throws.
        _snsButton.OnPostSucceded += SNSPostSucceeded;
    }
    
    void SNSPostSucceeded()
    {
        // 最終SNSポストの日付が本日より以前であればカウントをリセット
        if (ToYearMonthDay(DateTime.UtcNow) > ToYearMonthDay(lastSNSSharingTime))
        {
            // Example: the last reward fell on day 10 and this post is on day 11, so the count
            // drops back to 0 and a reward is possible again.
            snsSharingCount = 0;
        }
        
        // 報酬が与えられるなら（Falseの時点で報酬がなければ）
        if ((AdControllerChecker.finder.cached.snsReward == AdControllerRequest.Result.True ||
            AdControllerChecker.finder.cached.snsReward == AdControllerRequest.Result.Error) &&
            snsSharingCount < maxSharingCountPerDay) {
        
            // SNSシェアした報酬を与える
            CountableItemsDataExtensions.Booster(DataFinder.Cached<ICountableItemsData>()).Acquire(rewardBoosterCount);
            // Saves right after the boosters are granted, so the reward is written even if the app
            // closes.
            SaveManager.finder.cached.Save();
            snsSharingCount++;
            // This is updated only when a reward is given, so the daily reset tracks the last
            // rewarded day, not the last post.
            lastSNSSharingTime = DateTime.UtcNow;

            // 報酬が与えられた際の通知MessageDialogを表示
            MessageDialog snsRewardSucceededMessageDialog = DialogManager.finder.cached.ShowDialog<MessageDialog>();
            snsRewardSucceededMessageDialog.text = Localization.Get("SNS_REWARD_RECEIVED");

        }
        else {
            // 通常のSNSシェアの場合の通知MessageDialogを表示
            MessageDialog simpleSNSSucceededMessageDialog = DialogManager.finder.cached.ShowDialog<MessageDialog>();
            simpleSNSSucceededMessageDialog.text = Localization.Get("THANK_YOU_FOR_SHARING");
        }
    }
}
