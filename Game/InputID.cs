/// <summary>
/// Player inputs; the host feeds them by names such as HorizontalP1.
/// </summary>
public enum InputID
{
    Horizontal,
    Acceleration,
    Break,
    Honk,
    RespawnButton
}
