/*
 * Walks the character to a target position at 1.5× speed while a walking sound plays. Arriving at
 * the target switches to Idle. Leaving the state aborts the walk, restores the normal speed and
 * removes the sound.
 */
using System.Collections;
using UnityEngine;

public class CharacterWalkState : MonoBehaviour, IState
{
    private static Character character { get { return Character.finder.cached; } }

    private GameObject _sound;

    public void OnEnter(Hashtable parameters)
    {
        // The caller must supply "targetPosition" as a Vector3; a missing entry makes this
        // unboxing throw.
        var targetPosition = (Vector3)parameters["targetPosition"];

        character.walk.timeScale = 1.5f;
        // The arrival callback is what takes the character out of this state.
        character.walk.WalkTo(targetPosition, () => OnStop());
        _sound = (GameObject)Instantiate(Resources.Load("SE/Walk Sound", typeof(GameObject)));
    }

    public void OnExit()
    {
        character.walk.Abort();
        // Restores normal speed so the faster pace doesn't carry over into other movement.
        character.walk.timeScale = 1.0f;
        Destroy(_sound);
    }

    private void OnStop()
    {
        character.ai.stateManager.ChangeState("Idle");
    }
}
