/*
 * Moves a player to the spawn point listed for its PlayerID and zeroes its Rigidbody's velocity
 * and spin, so it restarts at rest.
 */
using UnityEngine;

/// <summary>
/// Holds each player's spawn point and puts a player back on it.
/// </summary>
public class RespawnManager : Singleton<RespawnManager>
{
    [System.Serializable]
    public class SpawnPoint
    {
        public PlayerID playerID;
        public Transform point;
    }

    [SerializeField] SpawnPoint[] spawnPoints;

    public static void RespawnPlayer(PlayerInputHandler player)
    {
        // Every matching entry is applied, so with a duplicate ID the last one wins; no match
        // leaves the player where it was.
        foreach (SpawnPoint spawnPoint in Instance.spawnPoints)
        {
            if (spawnPoint.playerID == player.ID)
            {
                player.transform.position = spawnPoint.point.position;
                player.GetRigidbody.velocity = Vector3.zero;
                player.GetRigidbody.angularVelocity = Vector3.zero;
            }
        }
    }
}
