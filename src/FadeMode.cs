/// <summary>
/// What the Fader does once its fade-out has covered the screen.
/// </summary>
public enum FadeMode
{
    Restart,
    Quit
}
