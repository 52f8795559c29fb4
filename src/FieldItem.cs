/*
 * Holds a field item's runtime status and exposes its metadata and sprite. Assigning status also
 * hands the new metadata to the animator, so later animations play from that item's atlases.
 */
using UnityEngine;

public class FieldItem : MonoBehaviour
{
    public StateManager stateManager;
    public FieldItemAnimator animator;
    public float timeScale = 1.0f;

    private FieldItemStatus _status;

    public FieldItemMetadata metadata
    {
        get
        {
            return _status.metadata;
        }
    }

    public FieldItemStatus status
    {
        get
        {
            return _status;
        }
        set
        {
            _status = value;
            animator.metadata = _status.metadata;
        }
    }

    public UISprite sprite
    {
        get
        {
            return animator.spriteAnimator.Sprite;
        }
    }
}
