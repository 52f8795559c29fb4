/*
 * Starts squashing the character on entry and aborts the squash on exit.
 */
using System.Collections;
using UnityEngine;

public class CharacterSquashState : MonoBehaviour, IState
{
    private static Character character { get { return Character.finder.cached; } }

    public void OnEnter(Hashtable parameters)
    {
        character.squasher.Squash(0.1f);
    }

    public void OnExit()
    {
        character.squasher.Abort();
    }
}
