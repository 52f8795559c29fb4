/*
 * Shows a review request window and rewards the first review with three boosters. It remembers in
 * PlayerPrefs, under a key tied to the bundle version, whether the user reviewed or declined. The
 * window is shown only while the SNS reward check reads True or Error and no review window is
 * already open.
 */
using UnityEngine;

public class ReviewRequestWithReward : MonoBehaviour
{
    #region Fields

    public static ComponentFinderWithTag<ReviewRequestWithReward> finder = new ComponentFinderWithTag<ReviewRequestWithReward>("ReviewRequest");

    #endregion

    #region Instance Properties

    /// <summary>
    /// Because the key includes the bundle version, each new bundle version starts with reviewed
    /// reading false.
    /// </summary>
    private static string reviewedKey
    {
        get { return string.Format("reviewed@{0}", BundleVersion.bundleVersion); }
    }

    public static bool reviewed
    {
        // Missing keys fall back to "False", so reviewed starts out false.
        get { return bool.Parse(PlayerPrefs.GetString(reviewedKey, bool.FalseString)); }
        set { PlayerPrefs.SetString(reviewedKey, value.ToString()); }
    }

    #endregion

    public void ShowAlways()
    {
        var snsReward = AdControllerChecker.finder.cached.snsReward;

        // Any result other than True or Error ends here without showing anything.
        if (snsReward != AdControllerRequest.Result.True && snsReward != AdControllerRequest.Result.Error)
        {
            return;
        }

        // 評価リクエストダイアログが開かれているなら表示しない。
        if (ReviewRequestWindow.isOpen)
        {
            return;
        }

        var ctx = new ReviewRequestContext {
            title = Localization.Get("REVIEW_REQUEST_TITLE"),
            message = Localization.Get("REVIEW_REQUEST_MESSAGE"),
            rate = Localization.Get("REVIEW_REQUEST_RATE_BUTTON_TEXT"),
            remind = Localization.Get("REVIEW_REQUEST_LATER_BUTTON_TEXT"),
            decline = Localization.Get("REVIEW_REQUEST_NEVER_BUTTON_TEXT")
        };

        // 評価リクエストダイアログを開く。
        ReviewRequestWindow.Show(ctx, delegate(ReviewRequestWindow.UserResponse response) {
            // 「1 分間プレゼント」がまだもらっていなくて、
            // ユーザーがレビューしてくれたのであれば、
            // 「1 分間プレゼント」を渡す。
            if (!reviewed && response == ReviewRequestWindow.UserResponse.Yes) {
                // Three boosters are added and saved at once, before the reward message is shown.
                CountableItemsDataExtensions.Booster(DataFinder.Cached<ICountableItemsData>()).Acquire(3);
                SaveManager.finder.cached.Save();

                // 報酬受け取り通知ダイアログを開く。
                var dialog = DialogManager.finder.cached.ShowDialog<MessageDialog>();
                dialog.text = Localization.Get("REVIEW_REQUEST_REWARD_MESSAGE");
            }

            // ユーザーのレビュー行動（「レビューする」もしくは「拒否する」）を記憶しておく。
            if (response == ReviewRequestWindow.UserResponse.Yes ||
                response == ReviewRequestWindow.UserResponse.Never)
            {
                // Any other response, such as remind later, leaves reviewed false, so the window
                // can be offered again.
                reviewed = true;
            }
        });
    }

    /// <summary>
    /// Returns true whenever reviewed is false, even if ShowAlways then returns early because of
    /// the SNS setting or an already open window.
    /// </summary>
    public bool ShowIfFirstTime()
    {
        // このメソッドは外部から呼ばれます。
        // 本来は、「1 分間プレゼント」を渡したかどうかを判別するためのメソッドですが、外部のインターフェースを壊さないために、そのまま利用します。
        // ユーザーがすでにレビューしているなら、もらったことにします。（ID だけ変えてアプリ一覧で何度もレビューを促すから）。
        if (!reviewed) {
            this.ShowAlways();
            return true;
        }

        return false;
    }
}
