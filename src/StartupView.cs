/// <summary>
/// The screen a tutorial phase starts on.
/// </summary>
public enum StartupView
{
    Home,
    Field,
}
