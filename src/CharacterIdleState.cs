/*
 * Resting state. It plays the Idle animation and starts a countdown of 1 to 2 seconds. When the
 * countdown reaches zero, Update sends the character walking to a random point in the movable
 * area.
 */
using System.Collections;
using UnityEngine;

public class CharacterIdleState : MonoBehaviour, IState
{
    private static Character character { get { return Character.finder.cached; } }

    private CountDownTimer _randomWalkTimer = new CountDownTimer();

    public void OnEnter(Hashtable parameters)
    {
        character.animator.PlayAnimation("Idle", 1f);
        _randomWalkTimer.Restart(UnityEngine.Random.Range(1f, 2f));
    }

    public void OnExit()
    {
        character.animator.PlayAnimation("Idle", 1f);
        // Resets the timer so that it doesn't carry over into the next time the state is entered.
        _randomWalkTimer.Reset();
    }

    void Update()
    {
        // Update keeps checking every frame, so the state change depends on the state manager
        // taking the character out of Idle.
        if (_randomWalkTimer.isZero)
        {
            character.ai.stateManager.ChangeState(
                "Walk",
                new Hashtable() { { "targetPosition", MovableArea.finder.cached.GetRandomPoint() } });
        }
    }
}
