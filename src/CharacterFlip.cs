/*
 * Turns a character to face its direction of travel by mirroring this transform's x scale, where 1
 * faces left and -1 faces right. Update compares the watched character's position with the one
 * seen on the previous change.
 */
using UnityEngine;

public class CharacterFlip : MonoBehaviour
{
    public Transform character;

    Transform _cachedTransform;
    Vector3 _lastPosition;
    int _frameLastChanged;

    public Transform cachedTransform
    {
        get { return _cachedTransform; }
    }

    public void SetLeft()
    {
        _cachedTransform.localScale = new Vector3(1, 1, 1);
        _frameLastChanged = Time.frameCount;
    }

    public void SetRight()
    {
        _cachedTransform.localScale = new Vector3(-1, 1, 1);
        _frameLastChanged = Time.frameCount;
    }

    void Awake()
    {
        _cachedTransform = transform;
    }

    void Start()
    {
        _lastPosition = character.transform.position;
    }

    void Update()
    {
        // A character that has not moved keeps its current facing.
        if(character.transform.position == _lastPosition)
        {
            return;
        }

        // After SetLeft or SetRight in this frame, movement cannot flip the character back until
        // the next frame; a move with unchanged x counts as left.
        if(Time.frameCount > _frameLastChanged) // 左右の反転以降フレームを跨いでいないなら方向転換しない
        {
            if(character.transform.position.x <= _lastPosition.x)
            {
                SetLeft();
            }
            else
            {
                SetRight();
            }
        }

        _lastPosition = character.transform.position;
    }
}
