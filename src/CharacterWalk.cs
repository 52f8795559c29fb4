/*
 * Moves a Character toward a target point at speed × timeScale units per second while Walk plays.
 * On arrival it plays Idle and invokes the optional stop callback; Abort halts without invoking
 * it.
 */
using UnityEngine;
using System;

public class CharacterWalk : MonoBehaviour
{
    Character _character;
    Vector3? _targetPos;
    Action _onStop;

    public float speed = 0.2f;
    public float timeScale = 1;

    public bool isWalking
    {
        get { return _targetPos != null; }
    }

    public void WalkTo(Vector3 position, Action onStop = null)
    {
        _targetPos = position;
        // A new WalkTo replaces any pending callback without calling it.
        _onStop = onStop;
        _character.animator.PlayAnimation("Walk", timeScale);
    }

    public void ChangeTarget(Vector3 position)
    {
        if (isWalking)
        {
            _targetPos = position;
        }
    }

    public void Stop()
    {
        _character.animator.PlayAnimation("Idle");
        _targetPos = null;
        // The callback is cleared before it runs, so a walk that the callback itself starts keeps
        // its own callback.
        var onStop = _onStop;
        _onStop = null;
        if (onStop != null)
        {
            onStop();
        }
    }

    public void Abort()
    {
        _character.animator.PlayAnimation("Idle");
        _targetPos = null;
        _onStop = null;
    }

    void Awake()
    {
        _character = GetComponent<Character>();
    }

    void Update()
    {
        if (isWalking)
        {
            var curPos = _character.transform.position;
            // At speed 0.2 and 60 fps the character moves about 0.0033 units per frame. Arrival is
            // tested against the position from before this frame's step, within 0.005.
            var speedFrame = speed * timeScale * Time.deltaTime;
            _character.transform.position = Vector3.MoveTowards(curPos, (Vector3)_targetPos, speedFrame);
            if (Vector3.Distance(curPos, (Vector3)_targetPos) <= 0.005f)
            {
                Stop();
            }
        }
    }
}
