/*
 * Treats the object's collider as the area characters may move within, and exposes its bounds, a
 * random point inside them and its touch detector.
 */
using UnityEngine;

public class MovableArea : MonoBehaviour
{
    public static readonly ComponentFinderWithTag<MovableArea> finder = new ComponentFinderWithTag<MovableArea>("MovableArea");

    private Collider _cachedCollider;
    private MovableAreaTouchDetector _touchDetector;

    public MovableAreaTouchDetector touchDetector
    {
        get
        {
            return _touchDetector;
        }
    }

    public Bounds bounds
    {
        get
        {
            return _cachedCollider.bounds;
        }
    }

    public Vector3 GetRandomPoint()
    {
        // Only x and y are drawn uniformly from the bounds box; z is always 0.
        float x = Random.Range(bounds.min.x, bounds.max.x);
		float y = Random.Range(bounds.min.y, bounds.max.y);
		return new Vector3(x, y, 0);
    }

    private void Awake()
    {
        // The collider and detector are cached in Awake, so bounds is valid only after Awake has
        // run.
        _cachedCollider = collider;
        _touchDetector = GetComponent<MovableAreaTouchDetector>();
    }
}
