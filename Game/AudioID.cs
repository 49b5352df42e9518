/// <summary>
/// Keys by which AudioManager finds the AudioSource for each sound.
/// </summary>
public enum AudioID
{
    Acceleration,
    Break,
    Honk
}
