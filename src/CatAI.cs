/*
 * Turns input into cat states. Presses on the cat, touches on the movable area and the ball's
 * state changes each request a named state from a StateManager loaded from a prefab in Awake. The
 * handlers on the movable area and the ball are added in Start and removed in OnDestroy. A
 * LonelyTimer on the state manager decides whether a release counts as delight, and _touchPP
 * passes a flag to the first Touched state after each walk.
 */
using System.Collections;
using UnityEngine;

public class CatAI : MonoBehaviour, ICharacterAI
{
    private Character _character;
    private CharacterFloorLocation _floorLocation;
    private StateManager _stateManager;
    private EventScheduler _scheduler;
    private LonelyTimer _lonelyTimer;
    /// <summary>
    /// Set when Walk is entered and cleared after the next Touched request, so only the first touch
    /// after a walk sends pp as true.
    /// </summary>
    private bool _touchPP;

    public StateManager stateManager
    {
        get { return _stateManager; }
    }

    private static Vector3 GetRandomPoint(Bounds bounds)
    {
        return new Vector3(
            Random.Range(bounds.min.x, bounds.max.x),
            Random.Range(bounds.min.y, bounds.max.y),
            0);
    }

    private void Awake()
    {
        _character = GetComponent<Character>();
        // Starts at a random point in the full movable area, not the ball's shrunk one.
        _character.transform.position = GetRandomPoint(MovableArea.finder.cached.bounds);

        _floorLocation = _character.GetComponent<CharacterFloorLocation>();

        _stateManager = (StateManager)Instantiate(Resources.Load("Nyanko App/Cat States", typeof(StateManager)));
        _stateManager.transform.parent = transform;
        // Reset after reparenting so the loaded states keep unit scale under the cat.
        _stateManager.transform.localScale = Vector3.one;
        _stateManager.stateChanged += OnStateChanged;

        _scheduler = gameObject.AddComponent<EventScheduler>();

        _lonelyTimer = _stateManager.GetComponent<LonelyTimer>();
    }

    private void Start()
    {
        _character.animator.character = CharacterManager.finder.cached.current;

        _stateManager.ChangeState("Idle", null);
        MovableArea.finder.cached.touchDetector.touched += OnMovableAreaTouched;
        Ball.finder.cached.stateChanged += OnBallStateChanged;
    }

    private void OnDestroy()
    {
        MovableArea.finder.cached.touchDetector.touched -= OnMovableAreaTouched;
        Ball.finder.cached.stateChanged -= OnBallStateChanged;
    }

    private void OnStateChanged(object sender, StateChangedEventArgs e)
    {
        // Entering any state except these four restarts the lonely countdown.
        if (e.to != "Idle" && e.to != "Walk" && e.to != "Lonely" && e.to != "Squash") _lonelyTimer.Restart();

        if (e.to == "Walk") _touchPP = true;
    }

    private void OnPress(bool pressed)
    {
        // Presses are ignored while jumping, on the tower or entangled.
        if (_stateManager.currentStateName == "Jump" || _stateManager.currentStateName == "Tower" || _stateManager.currentStateName == "Entangled") return;

        if (pressed)
        {
            _stateManager.ChangeState("Squash");
        }
        else
        {
            // A release after the timer has run out gives Delighted instead of Touched.
            if (_lonelyTimer.isLonely)
            {
                _stateManager.ChangeState("Delighted");
            }
            else
            {
                _stateManager.ChangeState("Touched", new Hashtable
                {
                    { "pp", _touchPP },
                });
                _touchPP = false;
            }
        }
    }

    private void OnMovableAreaTouched(object sender, MovableAreaTouchedEventArgs e)
    {
        if (_stateManager.currentStateName == "Jump" || _stateManager.currentStateName == "Entangled") return;

        // On the ground the cat walks to the touched point; from any tower floor it first jumps
        // down to floor 0 and the touched point is not used.
        if (_floorLocation.current == 0)
        {
            _stateManager.ChangeState("Walk", new Hashtable
            {
                { "targetPosition", e.targetPosition },
            });
        }
        else
        {
            _stateManager.ChangeState("Jump", new Hashtable
            {
                { "targetFloor", 0 },
            });
        }
    }

    private void OnBallStateChanged(object sender, System.EventArgs e)
    {
        if (_stateManager.currentStateName == "Jump" || _stateManager.currentStateName == "Tower") return;

        var ball = (Ball)sender;
        if (ball.state == BallState.Squashed)
        {
            _stateManager.ChangeState("Sitting");
        }
        else if (ball.state == BallState.Bouncing)
        {
            // Play starts 0.6 after the bounce begins; Stationary changes nothing here.
            _scheduler.ScheduleEvent(() => _stateManager.ChangeState("Play"), 0.6f);
        }
    }
}
