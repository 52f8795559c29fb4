/*
 * Shows the cat tangled in yarn after playing. Entering locks the ball's touches, hangs a yarn
 * sprite named after the current ball on the cat's animated sprite and schedules a return to Idle
 * after 2. Exiting restores the Idle animation, destroys the yarn and unlocks the ball, with this
 * component as the lock key both times.
 */
using System.Collections;
using UnityEngine;

public class CharacterEntangledState : MonoBehaviour, IState
{
    private EventScheduler _scheduler;
    private GameObject _yarn;

    private static Character character
    {
        get { return Character.finder.cached; }
    }

    private static Ball ball
    {
        get { return Ball.finder.cached; }
    }

    public void OnEnter(Hashtable parameters)
    {
        ball.touchLocker.Lock(this);

        _yarn = (GameObject)Instantiate(Resources.Load(@"Nyanko App/Entangled Yarn", typeof(GameObject)));
        _yarn.transform.parent = character.animator.spriteAnimator.Sprite.transform;
        _yarn.transform.localPosition = new Vector3(-15, 108, 0);
        _yarn.transform.localScale = Vector3.one;
        _yarn.GetComponentInChildren<UISprite>().spriteName = NyankoCageItems.Ball(DataFinder.Cached<ICageItemsData>()).current;

        character.animator.PlayAnimation("Entangled");
        _scheduler.ScheduleEvent(() => character.ai.stateManager.ChangeState("Idle"), 2f);
    }

    public void OnExit()
    {
        // Cancelling first keeps the scheduled Idle change from firing after the state has been
        // left.
        _scheduler.CancelAllEvents();
        character.animator.PlayAnimation("Idle");
        Destroy(_yarn);

        ball.touchLocker.Unlock(this);
    }

    private void Awake()
    {
        _scheduler = gameObject.AddComponent<EventScheduler>();
    }
}
