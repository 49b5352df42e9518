/// <summary>
/// Matches players to spawn points; the host builds only P1.
/// </summary>
public enum PlayerID
{
    P1,
    P2
}
