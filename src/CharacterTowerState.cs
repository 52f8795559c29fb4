/*
 * Rewards the cat for reaching the top of the tower. Entering plays Sitting, adds money equal to
 * the current tower's number, saves, shows an effect with that amount and schedules a jump back to
 * the ground after 5. While there, Update turns the cat at random intervals using a countdown
 * timer. Exiting cancels the pending jump and restores Idle.
 */
using System.Collections;
using UnityEngine;

public class CharacterTowerState : MonoBehaviour, IState
{
    private EventScheduler _scheduler;
    private CountDownTimer _timer = new CountDownTimer();

    private static AppSettings settings
    {
        get { return AppSettingsManager.cachedSettings; }
    }

    private static Character character
    {
        get { return Character.finder.cached; }
    }

    private ICageItemsData cageItemsData
    {
        get { return DataFinder.Cached<ICageItemsData>(); }
    }

    private ICountableItemsData countableItemsData
    {
        get { return DataFinder.Cached<ICountableItemsData>(); }
    }

    public void OnEnter(Hashtable parameters)
    {
        character.animator.PlayAnimation("Sitting");
        _scheduler.ScheduleEvent(() =>
            character.ai.stateManager.ChangeState("Jump", new Hashtable
            {
                { "targetFloor", 0 },
            }), 5f);

        // The first turn comes 1 to 3 after arriving.
        _timer.Restart(Random.Range(1f, 3f));

        var amount = NyankoCageItems.Towers(settings)[NyankoCageItems.Tower(cageItemsData).current].number;
        countableItemsData.Money().Acquire(amount);
        SaveManager.finder.cached.Save();
        Character.finder.cached.GetComponent<PPEffectCreator>().CreateEffect(amount);
    }

    public void OnExit()
    {
        // Cancels the jump down so it cannot fire after the state is left.
        _scheduler.CancelAllEvents();
        character.animator.PlayAnimation("Idle");
    }

    private void Awake()
    {
        _scheduler = gameObject.AddComponent<EventScheduler>();
    }

    private void Update()
    {
        // Every 1 to 3 seconds it turns to the other side: scale 1 faces left.
        if (_timer.isZero)
        {
            if (character.flip.cachedTransform.localScale.x >= 0)
            {
                character.flip.SetRight();
            }
            else
            {
                character.flip.SetLeft();
            }
            _timer.Restart(Random.Range(1f, 3f));
        }
    }
}
