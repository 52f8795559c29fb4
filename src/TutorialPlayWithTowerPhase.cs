/*
 * Tutorial phase 45, about climbing the tower. On entry it goes to Home, locks the field, shop and
 * collection buttons and the ball. Update tracks the character's floor and the highest floor
 * reached, and points the arrow at the tower or the jump point. After floor 2 has been reached and
 * left, it hides the arrow and schedules phase 50 after a delay of 1.
 */
using UnityEngine;
using System.Collections;

public class TutorialPlayWithTowerPhase
    : MonoBehaviour, IState, ITutorialPhase
{
    #region Fields

    private EventScheduler _scheduler;
    /// <summary>
    /// Highest floor seen since entry, used to tell "not yet reached 2" apart from "reached 2 and
    /// left".
    /// </summary>
    private int _maxFloorLocation;

    #endregion

    #region Properties

    public int order { get { return 45; } }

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
        // Reset on entry so that an earlier visit does not count.
        _maxFloorLocation = 0;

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

        // タマが動かないようにする。
        Ball.finder.cached.touchLocker.Lock(this);
    }

    public void OnExit()
    {
        // タマが動くようにする。
        Ball.finder.cached.touchLocker.Unlock(this);

        // フィールドボタンとショップボタンと図鑑ボタンのロックを解除する。
        TutorialHelper.fieldButton.cached.ChangeState("Unlocked");
        TutorialHelper.shopButton.cached.ChangeState("Unlocked");
        TutorialHelper.collectionButton.cached.ChangeState("Unlocked");

        // Cancels a pending move to phase 50 if the phase ends first.
        _scheduler.CancelAllEvents();
    }

    private void Awake()
    {
        _scheduler = this.gameObject.AddComponent<EventScheduler>();
    }

    private void Update()
    {
        var floorLocation = Character.finder.cached.GetComponent<CharacterFloorLocation>().current;
        _maxFloorLocation = Mathf.Max(_maxFloorLocation, floorLocation);

        // For example, floor 1 with a highest floor of 1 shows the tower arrow, floor 2 shows the
        // jump point, and floor 1 after reaching 2 takes the last branch.
        if (floorLocation != 2
            && _maxFloorLocation < 2
        )
        {
            tutorialArrow.ShowWithSnap("TowerCollider2");
        }
        else if (floorLocation == 2)
        {
            tutorialArrow.ShowWithSnap("JumpPoint");
        }
        else
        {
            tutorialArrow.Hide();

            // 1 秒後に次のフェーズに移行する。
            _scheduler.ScheduleEvent(
                () => TutorialManager.finder.cached.GoToPhase(50),
                1f
            );
        }
    }
}
