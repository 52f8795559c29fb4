/*
 * Tutorial phase 50, which guides the player to buy and place the "R1" ball cage item. On entry it
 * goes to Home, tops money up to 100, saves, locks the field and collection buttons and the ball,
 * and opens a dialog. Each frame, Update moves the arrow according to the current screen and the
 * ball item's state. OnExit undoes the locks, including the shop buttons that Update locks.
 */
using UnityEngine;
using System.Collections;
using System.Linq;

public class TutorialPlaceCageItemPhase
    : MonoBehaviour, IState, ITutorialPhase
{
    private TutorialDialog _dialog;

    public int order { get { return 50; } }

    private static ScreenManager screenManager
    {
        get { return ScreenManager.finder.cached; }
    }

    private static TutorialArrow tutorialArrow
    {
        get { return TutorialArrow.finder.cached; }
    }

    private static ICharacterData characterData
    {
        get { return DataFinder.Cached<ICharacterData>(); }
    }

    private static ICageItemsData cageItemsData
    {
        get { return DataFinder.Cached<ICageItemsData>(); }
    }

    public void OnEnter(Hashtable parameters)
    {
        // 現在の画面がホームではないなら、ホームに移動する。
        if (screenManager.stateManager.currentStateName != "Home")
        {
            screenManager.GoTo("Home");
        }

        var money = CountableItemsDataExtensions.Money(DataFinder.Cached<ICountableItemsData>());

        // Tops money up to exactly 100, for example a count of 30 acquires 70. A count of 100 or
        // more is left unchanged.
        if (money.count < 100)
        {
            money.Acquire(100 - money.count);
        }

        // セーブする。
        SaveManager.finder.cached.Save();

        // フィールドボタンと図鑑ボタンをロックする。
        // ※クリックしてもボタンに反応しないだけで、見た目はクリック可能と同様に目立たせる。
        TutorialHelper.fieldButton.cached.ChangeState("Locked");
        TutorialHelper.collectionButton.cached.ChangeState("Locked");

        // タマが動かないようにする。
        Ball.finder.cached.touchLocker.Lock(this);

        // ダイアログを開く。
        _dialog = DialogManager.finder.cached.ShowDialog<TutorialDialog>();
        _dialog.message.key = "TUTORIAL_PLACE_CAGE_ITEM";
    }

    /// <summary>
    /// Also unlocks the shop purchase and reward buttons that Update locks while the Shop screen is
    /// shown.
    /// </summary>
    public void OnExit()
    {
        // タマが動くようにする。
        Ball.finder.cached.touchLocker.Unlock(this);

        // フィールドボタンと図鑑ボタンのロックを解除する。
        TutorialHelper.fieldButton.cached.ChangeState("Unlocked");
        TutorialHelper.collectionButton.cached.ChangeState("Unlocked");

        // ショップの購入ボタンと報酬ボタンのロックを解除する。
        TutorialHelper.shopPurchasableItemsButton.cached.ChangeState("Unlocked");
        TutorialHelper.shopRewardButton.cached.ChangeState("Unlocked");

        // ダイアログを閉じる。
        if (_dialog) _dialog.dialog.Close();
    }

    /// <summary>
    /// Runs every frame while the phase is active, so arrow targets and locks are reapplied each
    /// frame rather than set once.
    /// </summary>
    private void Update()
    {
        var curState = screenManager.stateManager.currentStateName;

        if (curState == "Home")
        {
            // Advances to phase 60 only when "R1" is placed, no dialog is open and the character
            // is not "Afro". With "R1" placed and either of the other conditions unmet, the arrow
            // is hidden.
            if (characterData.current != "Afro"
                && NyankoCageItems.Ball(cageItemsData).current == "R1"
                && !DialogManager.finder.cached.current
            )
            {
                TutorialManager.finder.cached.GoToPhase(60);
            }
            else if (NyankoCageItems.Ball(cageItemsData).current != "R1")
            {
                tutorialArrow.ShowWithSnap("ShopButton");
            }
            else
            {
                tutorialArrow.Hide();
            }
        }
        else if (curState == "Shop")
        {
            // ショップからは出れないようにしておく。
            TutorialHelper.shopPurchasableItemsButton.cached.ChangeState("Locked");
            // Locked again on every frame spent in the shop, so nothing but OnExit leaves them
            // unlocked.
            TutorialHelper.shopRewardButton.cached.ChangeState("Locked");

            if (NyankoCageItems.Ball(cageItemsData).current != "R1")
            {
                tutorialArrow.ShowWithSnap("CageItemsButton");
            }
            else
            {
                tutorialArrow.ShowWithSnap("ShopBackButton");
            }
        }
        else if (curState == "CageItems")
        {
            var view = screenManager
                .GetState("CageItems")
                .screen
                .GetComponentInChildren<CageItemsView>();

            if (NyankoCageItems.Ball(cageItemsData).current != "R1")
            {
                // Points at the slot at (1, 0) while "R1" is not placed. If no slot matches, the
                // arrow keeps its last position.
                var item = view.items.FirstOrDefault(slot => slot.x == 1 && slot.y == 0);

                if (item)
                {
                    tutorialArrow.ShowWithSnap(item.transform);
                }
            }
            else
            {
                tutorialArrow.ShowWithSnap("CageItemsBackButton");
                var item = view.items.FirstOrDefault(slot => slot.x == 0 && slot.y == 0);

                if (item)
                {
                    // Once "R1" is placed, disables clicks on the (0, 0) slot's frame while the
                    // arrow points at the back button.
                    item.frameSprite.collider.enabled = false;
                }
            }
        }
        else
        {
            tutorialArrow.Hide();
        }
    }
}
