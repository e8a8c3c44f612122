// Stand-in for the object pool's Spawn extension (plain, written from the game's calls).
using UnityEngine;

/// <summary>
/// The object pool: Spawn makes an active copy of a prefab at a pose.
/// </summary>
public static class PoolExtensions
{
    public static Transform Spawn(this Transform prefab, Vector3 position, Quaternion rotation)
    {
        return (Transform)Object.Clone(prefab, position, rotation);
    }
}
