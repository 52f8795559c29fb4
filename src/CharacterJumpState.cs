/*
 * Moves the cat between the ground and the tower floors, one jump at a time. OnEnter reads an int
 * targetFloor. For 0 the cat jumps straight to the first jump point. For a higher floor it first
 * runs at triple speed from the ground to the nearest jump point, or steps one floor toward the
 * target from a floor. NextJump faces the landing point and jumps; on landing it records the floor
 * and schedules the next step, ending in Idle on the ground or Tower on top, and each jump also
 * schedules its sound.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class CharacterJumpState : MonoBehaviour, IState
{
    private CharacterJump _jump;
    private CharacterFloorLocation _floorLocation;
    private EventScheduler _scheduler;

    private Vector3[] _jumpPoints;
    private int _targetFloor;

    private static Character character
    {
        get { return Character.finder.cached; }
    }

    private static Tower tower
    {
        get { return Tower.finder.cached; }
    }

    public void OnEnter(Hashtable parameters)
    {
        // Must be an int; floor 0 is the ground and floor n lands on tower.floorPoints[n - 1].
        _targetFloor = (int)parameters["targetFloor"];

        if (_targetFloor == 0)
        {
            NextJump(0);
        }
        else
        {
            if (_floorLocation.current <= 0)
            {
                var nearestJumpPoint = NearestJumpPoint();
                character.walk.timeScale = 3;
                character.walk.WalkTo(nearestJumpPoint, OnCharacterStop);
            }
            else
            {
                if (_floorLocation.current < _targetFloor)
                {
                    NextJump(_floorLocation.current + 1);
                }
                else if (_floorLocation.current > _targetFloor)
                {
                    NextJump(_floorLocation.current - 1);
                }
            }
        }
    }

    public void OnExit()
    {
        // Ends any walk or jump in progress and undoes OnEnter's triple walk speed.
        if (character.walk.isWalking) character.walk.Abort();
        character.walk.timeScale = 1;
        if (_jump.isJumping) _jump.Abort();
        // Drops a next-floor jump or jump sound still pending, so nothing follows the exit.
        _scheduler.CancelAllEvents();
    }

    private Vector3 NearestJumpPoint()
    {
        // Squared distances sort in the same order as distances; sorting a clone keeps _jumpPoints
        // in name order, e.g. distances 4, 1, 9 return the second point.
        var distances = Array.ConvertAll(_jumpPoints, point => (character.transform.position - point).sqrMagnitude);
        var sortedPoints = (Vector3[])_jumpPoints.Clone();
        Array.Sort(distances, sortedPoints);
        return sortedPoints[0];
    }

    private void Awake()
    {
        _jump = character.GetComponent<CharacterJump>();
        _floorLocation = character.GetComponent<CharacterFloorLocation>();
        _scheduler = gameObject.AddComponent<EventScheduler>();
        // Name order makes index 0 a fixed point, used for every jump to the ground.
        _jumpPoints = GameObject.FindGameObjectsWithTag("JumpPoint")
            .OrderBy(go => go.name)
            .Select(go => go.transform.position)
            .ToArray();
    }

    private void OnCharacterStop()
    {
        // Runs after the walk to a jump point, so the next floor is current + 1, i.e. floor 1 from
        // the ground.
        NextJump(_floorLocation.current + 1);
    }

    private void NextJump(int floor)
    {
        var point = floor == 0 ? _jumpPoints[0] : tower.floorPoints[floor - 1].position;

        if (point.x <= character.transform.position.x)
        {
            character.flip.SetLeft();
        }
        else
        {
            character.flip.SetRight();
        }

        _jump.JumpTo(point, () =>
        {
            _floorLocation.current = floor;
            // From floor 1 to target 3: land on 2, wait 0.2, jump to 3, then enter Tower.
            if (_floorLocation.current < _targetFloor)
            {
                _scheduler.ScheduleEvent(() => NextJump(_floorLocation.current + 1), 0.2f);
            }
            else if (_floorLocation.current > _targetFloor)
            {
                _scheduler.ScheduleEvent(() => NextJump(_floorLocation.current - 1), 0.2f);
            }
            else
            {
                if (_targetFloor == 0)
                {
                    character.ai.stateManager.ChangeState("Idle");
                }
                else
                {
                    character.ai.stateManager.ChangeState("Tower");
                }
            }
        });

        _scheduler.ScheduleEvent(() =>
        {
            var jumpSound = (GameObject)Instantiate(Resources.Load("SE/Jump Sound", typeof(GameObject)));
            Destroy(jumpSound, jumpSound.audio.clip.length);
        }, 0.4f);
    }
}
