using System;

/// <summary>
/// Raised by SpriteAnimator when its animation comes round.
/// </summary>
public class SpriteAnimatorEventArgs : EventArgs
{
}
