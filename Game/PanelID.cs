/// <summary>
/// UI panel keys; Scenes builds Pause, Settings and Victory, not Defeat.
/// </summary>
public enum PanelID
{
    Pause,
    Settings,
    Victory,
    Defeat
}
