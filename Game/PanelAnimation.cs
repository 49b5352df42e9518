/// <summary>
/// Panel animation; Scenes gives Pause and Victory setActive, Settings doScale.
/// </summary>
public enum PanelAnimation
{
    setActive,
    doScale
}
