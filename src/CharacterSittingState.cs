/*
 * Keeps the cat sitting while the ball is held: entering plays Sitting, exiting plays Idle, and
 * each frame the cat faces the ball, turning left when the ball is at or left of it.
 */
using System.Collections;
using UnityEngine;

public class CharacterSittingState : MonoBehaviour, IState
{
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
        character.animator.PlayAnimation("Sitting");
    }

    public void OnExit()
    {
        character.animator.PlayAnimation("Idle");
    }

    private void Update()
    {
        if (ball.transform.position.x <= character.transform.position.x)
        {
            character.flip.SetLeft();
        }
        else
        {
            character.flip.SetRight();
        }
    }
}
