/*
 * Handles a touch on the character. It plays the Touched animation, unsquashes the character and
 * plays a sound. When the "pp" flag is set it also pays 1 money, saves and shows a +1 PP popup. A
 * handler on the animator's loop event then sends the character back to Idle. OnExit removes that
 * handler, aborts the squash and plays Idle.
 */
using System;
using System.Collections;
using UnityEngine;

public class CharacterTouchedState : MonoBehaviour, IState
{
    private static Character character { get { return Character.finder.cached; } }

    private EventHandler<SpriteAnimatorEventArgs> goToIdle;

    public void OnEnter(Hashtable parameters)
    {
        var anim = character.animator.PlayAnimation("Touched");
        GoToIdleSubsequently(anim);
        character.squasher.Unsquash(0.5f);

        // Convert.ToBoolean treats a missing (null) entry as false, so callers can leave the "pp"
        // key out.
        if (Convert.ToBoolean(parameters["pp"]))
        {
            DataFinder.Cached<ICountableItemsData>().Money().Acquire(1);
            SaveManager.finder.cached.Save();
            character.GetComponent<PPEffectCreator>().CreateEffect(1);
        }

        var sound = (GameObject)Instantiate(Resources.Load("SE/Touched Sound", typeof(GameObject)));
        // The sound object is destroyed once its clip has had time to play through.
        Destroy(sound, sound.audio.clip.length);
    }

    public void OnExit()
    {
        AbortGoToIdleSubsequently();
        character.squasher.Abort(true);
        character.animator.PlayAnimation("Idle");
    }

    private void GoToIdleSubsequently(AnimationOnAtlas anim)
    {
        // Each entry builds a new closure with its own loop counter, so an earlier touch's count
        // doesn't carry over.
        goToIdle = new Func<EventHandler<SpriteAnimatorEventArgs>>(() =>
        {
            int loopCount = 2;
            // Animations marked "NO_LOOP" go back to Idle after one loop event; all others wait
            // for two.
            if (anim.extra == "NO_LOOP") loopCount = 1;

            return (sender, e) =>
            {
                // For example, with a loop count of 2, the first loop event leaves 1 and the
                // second leaves 0, which triggers Idle.
                loopCount--;
                if (loopCount <= 0)
                {
                    character.ai.stateManager.ChangeState("Idle");
                }
            };
        })();

        character.animator.controller.AnimationLooped += goToIdle;
    }

    private void AbortGoToIdleSubsequently()
    {
        // Removes the exact delegate that was subscribed, so a later loop doesn't trigger a stale
        // change back to Idle.
        character.animator.controller.AnimationLooped -= goToIdle;
        goToIdle = null;
    }
}
