/// <summary>
/// Picks CustomDebug's colour: failure logs red, info logs white.
/// </summary>
public enum CustomLogType
{
    info,
    failure
}
