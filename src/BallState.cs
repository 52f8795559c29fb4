/// <summary>
/// State of the yarn ball.
/// </summary>
public enum BallState
{
    Stationary,
    Squashed,
    Bouncing,
}
