/*
 * Shows the character asking for attention: it plays an animation and attaches a speech balloon
 * showing a heart icon. Leaving the state destroys the balloon.
 */
using System.Collections;
using UnityEngine;

public class CharacterLonelyState : MonoBehaviour, IState
{
    private static Character character { get { return Character.finder.cached; } }

    private Balloon _balloon;
    private int _prevDepth;

    public void OnEnter(Hashtable parameters)
    {
        // Falls back to "Idle" when the caller gave no animation; LonelyTimer leaves the key out
        // when its animationName is empty.
        character.animator.PlayAnimation((string)parameters.Fetch("animation", () => "Idle"));

        _balloon = (Balloon)Instantiate(Resources.Load("Balloon", typeof(Balloon)));
        _balloon.transform.parent = character.transform;
        _balloon.transform.localScale = new Vector3(0.5f, 0.5f, 1);
        // Local offsets under the character's transform, so the balloon moves with the character.
        _balloon.transform.localPosition = new Vector3(40, 250, 0);

        _balloon.iconStateManager.ChangeState("Heart");
    }

    public void OnExit()
    {
        // The balloon is destroyed and the reference cleared, so each entry creates its own
        // balloon.
        Destroy(_balloon.gameObject);
        _balloon = null;
    }
}
