/*
 * Puts the yarn ball at a random spot in a slightly shrunk movable area, shows it only while wool
 * is left, and reacts to presses. Pressing stops and squashes the ball. Releasing unsquashes it,
 * spawns a touch effect and bounces it to another random spot along a BounceCurve. Motion runs on
 * iTween and is started through the ball's own EventScheduler: MoveTo drives SlowMove, and ValueTo
 * feeds 0..1 into OnCurveUpdate, which samples the curve. Each state change is raised through
 * stateChanged, and _curve is non-null only while a bounce runs.
 */
using System;
using System.Collections;
using UnityEngine;

public class Ball : MonoBehaviour
{
    public static readonly ComponentFinderWithTag<Ball> finder = new ComponentFinderWithTag<Ball>("Ball");

    private Transform _cachedTransform;
    private EventScheduler _scheduler;
    /// <summary>
    /// Checked first in OnPress; while it is locked, both presses and releases are ignored.
    /// </summary>
    private Locker _touchLocker = new Locker();
    /// <summary>
    /// Set by Bounce and cleared by Stop and OnCurveComplete; OnCurveUpdate samples it and
    /// LateUpdate tests it for null.
    /// </summary>
    private BounceCurve _curve;
    private BallState _state;

    public event EventHandler stateChanged; // null when no subscribers
    public UISprite sprite;
    public Collider ballCollider;
    public Transform leftCatLocator;
    public Transform rightCatLocator;
    public Squasher squasher;
    public TweenColor fadeOut;

    public BallState state
    {
        get { return _state; }
    }

    public Locker touchLocker
    {
        get { return _touchLocker; }
    }

    private static Character character
    {
        get { return Character.finder.cached; }
    }

    protected virtual void OnStateChanged(EventArgs e)
    {
        if (stateChanged != null) stateChanged(this, e);
    }

    private static Bounds ballMovableBounds
    {
        get
        {
            // The area is recomputed on each access, so SlowMove's clamp reads it twice.
            var bounds = MovableArea.finder.cached.bounds;
            // Bounds.Expand adds the vector to the size, so negative values shrink it: 0.05 comes
            // off each side in x and 0.1 in y, e.g. a 2 by 1 area becomes 1.9 by 0.8.
            bounds.Expand(new Vector3(-0.1f, -0.2f, 0));
            return bounds;
        }
    }

    public void SlowMove(int xDirection)
    {
        Stop();
        // Mathf.Sign returns 1 for zero too, so the direction is always 1 or -1 and a zero moves
        // right.
        xDirection = (int)Mathf.Sign(xDirection);
        var pos = _cachedTransform.position + new Vector3(0.3f * xDirection, 0, 0);
        // The target is 0.3 to the side, clamped to the shrunk area: at x 0.9 with a max of 1.0,
        // 1.2 becomes 1.0.
        pos.x = Mathf.Clamp(pos.x, ballMovableBounds.min.x, ballMovableBounds.max.x);
        _scheduler.ScheduleEvent(() =>
        {
            // A linear two-second move; each step calls OnMoveSlowlyUpdate with the target so the
            // sprite rolls toward it.
            iTween.MoveTo(gameObject, new Hashtable
            {
                { "name", "move" },
                { "position", pos },
                { "time", 2f },
                { "onupdate", "OnMoveSlowlyUpdate" },
                { "onupdateparams", pos },
                { "easetype", iTween.EaseType.linear },
            });
        }, 1f);
    }

    public void Stop()
    {
        // Halts any iTween on the ball, bounce or slow move; clearing _curve returns LateUpdate to
        // its depth test.
        iTween.Stop(gameObject);
        _curve = null;
    }

    public void FadeOut()
    {
        // The collider goes off first so the fading ball takes no more presses.
        ballCollider.enabled = false;
        fadeOut.enabled = true;
        fadeOut.ResetToBeginning();
        fadeOut.PlayForward();
    }

    private void Awake()
    {
        _cachedTransform = transform;
        _scheduler = gameObject.AddComponent<EventScheduler>();
        // The scheduler's clock reads Time.frameCount, so the 1f delays in SlowMove and Bounce
        // count frames.
        _scheduler.time = () => Time.frameCount;
    }

    private void Start()
    {
        transform.position = GetRandomPoint(ballMovableBounds);

        var countable = NyankoCountableItems.Wool(DataFinder.Cached<ICountableItemsData>());
        if (countable.count > 0)
        {
            sprite.enabled = true;
            ballCollider.enabled = true;
        }
        else
        {
            sprite.enabled = false;
            ballCollider.enabled = false;
        }
    }

    private void LateUpdate()
    {
        // Lowers the squasher by half the height lost to squashing so its bottom stays put: height
        // 100 at y scale 0.8 gives -10.
        squasher.transform.localPosition = new Vector3(0, sprite.height * -((1 - squasher.transform.localScale.y) / 2), 0);

        // While not bouncing and the cat is at least 0.085 below the ball, depth 3 draws the ball
        // under higher-depth widgets; otherwise it uses 6.
        if (_curve == null && character.transform.position.y <= _cachedTransform.position.y - 0.085)
        {
            sprite.depth = 3;
        }
        else
        {
            sprite.depth = 6;
        }
    }

    private void ChangeState(BallState state)
    {
        _state = state;
        OnStateChanged(EventArgs.Empty);
    }

    private void OnPress(bool pressed)
    {
        if (_touchLocker.isLocked) return;

        if (pressed)
        {
            // Cancels any bounce or slow move so the ball stays still while held.
            Stop();
            squasher.Squash(0.1f);
            ChangeState(BallState.Squashed);
        }
        else
        {
            squasher.Unsquash(0.5f);
            ChangeState(BallState.Bouncing);
            Bounce();

            var touchEffect = (GameObject)Instantiate(Resources.Load("Touch Effect"));
            touchEffect.transform.parent = UIRoot.list[0].transform;
            touchEffect.transform.position = transform.position;
            // The effect lives as long as its audio clip.
            Destroy(touchEffect, touchEffect.audio.clip.length);
        }
    }

    private void Bounce()
    {
        Stop();
        // The curve is built before the tween starts because OnCurveUpdate reads it.
        _curve = new BounceCurve(_cachedTransform.position, GetRandomPoint(ballMovableBounds), 0.2f, 2, 0.15f);
        _scheduler.ScheduleEvent(() =>
        {
            iTween.ValueTo(gameObject, new Hashtable
            {
                { "name", "bounce" },
                { "from", 0f },
                { "to", 1f },
                { "time", 1f },
                { "easetype", iTween.EaseType.linear },
                { "onupdate", "OnCurveUpdate" },
                { "oncomplete", "OnCurveComplete" },
            });
        }, 1f);
    }

    private void OnMoveSlowlyUpdate(Vector3 targetPosition)
    {
        var angle = 180f;
        // Rolls at 180 degrees per second, negated (clockwise) when the target is at or right of
        // the ball.
        if (targetPosition.x >= _cachedTransform.position.x) angle *= -1;
        sprite.transform.rotation *= Quaternion.AngleAxis(angle * Time.deltaTime, Vector3.forward);
    }

    private void OnCurveUpdate(float t)
    {
        _cachedTransform.position = _curve.Evaluate(t);

        var angle = 720f;
        // Spin slows as t grows: 720 degrees per second for the first third, 360 for the second
        // and 180 for the last, negated when moving right.
        if (t >= 1f / 3) angle *= 0.5f;
        if (t >= 2f / 3) angle *= 0.5f;
        if (_curve.endPoint.x > _curve.startPoint.x) angle *= -1;
        sprite.transform.rotation *= Quaternion.AngleAxis(angle * Time.deltaTime, Vector3.forward);
    }

    private void OnCurveComplete()
    {
        ChangeState(BallState.Stationary);
        _curve = null;
    }

    private static Vector3 GetRandomPoint(Bounds bounds)
    {
        return new Vector3(
            UnityEngine.Random.Range(bounds.min.x, bounds.max.x),
            UnityEngine.Random.Range(bounds.min.y, bounds.max.y),
            0);
    }
}
