/*
 * Tutorial phase 40, where the player plays with the ball. On entry it goes to Home, locks the
 * field, shop and collection buttons, notes the current wool count and opens the first dialog. The
 * arrow stays on the ball until wool falls below that count or the screen leaves Home. It then
 * hides the arrow, locks the ball and schedules a second dialog once, whose closing moves to phase
 * 45.
 */
using UnityEngine;
using System.Collections;

public class TutorialPlayWithBallPhase
    : MonoBehaviour, IState, ITutorialPhase
{
    #region Fields

    private EventScheduler _scheduler;

    private TutorialDialog _dialog;
    /// <summary>
    /// Wool count at entry, compared each frame to tell when play has started.
    /// </summary>
    private int _initialWool;
    /// <summary>
    /// Stays null until the second dialog is scheduled, so Update schedules it only once per entry.
    /// </summary>
    private EventScheduler.Event _showSecondDialog;

    #endregion

    #region Properties

    public int order { get { return 40; } }

    #endregion

    #region Instance Properties

    private static ScreenManager screenManager
    {
        get { return ScreenManager.finder.cached; }
    }

    private static TutorialArrow tutorialArrow
    {
        get { return TutorialArrow.finder.cached; }
    }

    private static LevelUpDialogManager levelUpDialogManager
    {
        get { return LevelUpDialogManager.finder.cached; }
    }

    private static ICountableItemsData countableItemsData
    {
        get { return DataFinder.Cached<ICountableItemsData>(); }
    }

    #endregion

    public void OnEnter(Hashtable parameters)
    {
        // Cleared on entry so that re-entering the phase can schedule the second dialog again.
        _showSecondDialog = null;

        // 現在の画面がホームではないなら、ホームに移動する。
        if (screenManager.stateManager.currentStateName != "Home")
        {
            screenManager.GoTo("Home");
        }

        // フィールドボタンとショップボタンと図鑑ボタンをロックする。
        // ※クリックしてもボタンに反応しないだけで、見た目はクリック可能と同様に目立たせる。
        TutorialHelper.fieldButton.cached.ChangeState("Locked");
        TutorialHelper.shopButton.cached.ChangeState("Locked");
        TutorialHelper.collectionButton.cached.ChangeState("Locked");

        // 現在のウールの量を取得しておく。
        _initialWool = NyankoCountableItems.Wool(countableItemsData).count;

        _dialog = DialogManager.finder.cached.ShowDialog<TutorialDialog>();
        _dialog.message.key = "TUTORIAL_PLAY_WITH_BALL";
    }

    public void OnExit()
    {
        // タマが動くようにする。
        Ball.finder.cached.touchLocker.Unlock(this);

        // フィールドボタンとショップボタンと図鑑ボタンのロックを解除する。
        TutorialHelper.fieldButton.cached.ChangeState("Unlocked");
        TutorialHelper.shopButton.cached.ChangeState("Unlocked");
        TutorialHelper.collectionButton.cached.ChangeState("Unlocked");

        // Drops a second dialog that is still pending, so it cannot open after the phase has
        // ended.
        _scheduler.CancelAllEvents();

        // ダイアログを閉じる。
        if (_dialog) _dialog.dialog.Close();
    }

    private void Awake()
    {
        _scheduler = this.gameObject.AddComponent<EventScheduler>();
    }

    private void Update()
    {
        // For example, with 500 wool at entry the arrow stays while the count is 500 or more, and
        // 499 switches to the else branch.
        if (screenManager.stateManager.currentStateName == "Home"
            && NyankoCountableItems.Wool(countableItemsData).count >= _initialWool
        )
        {
            // Places the arrow 150 units above the ball.
            tutorialArrow.ShowWithSnap("Ball", Vector3.up * 150);
        }
        else
        {
            tutorialArrow.Hide();

            // タマが動かないようにする。
            Ball.finder.cached.touchLocker.Lock(this);

            // プレイ開始してから 2 秒経ったら、2 枚目のダイアログを開く。
            if (_showSecondDialog == null)
            {
                _showSecondDialog = _scheduler.ScheduleEvent(
                    ShowSecondDialog,
                    2f
                );
            }
        }
    }

    /// <summary>
    /// Replaces _dialog, so OnExit closes this second dialog.
    /// </summary>
    private void ShowSecondDialog()
    {
        _dialog = DialogManager.finder.cached.ShowDialog<TutorialDialog>();
        _dialog.message.key = "TUTORIAL_PLAY_WITH_BALL2";
        _dialog.dialog.closed += delegate {
            TutorialManager.finder.cached.GoToPhase(45);
        };
    }
}
