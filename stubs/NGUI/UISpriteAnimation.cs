// Stand-in for NGUI's UISpriteAnimation: only switched on and off by the game; the frames of the
// sprites it sits on are played by the game's own SpriteAnimator.
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour
{
}
