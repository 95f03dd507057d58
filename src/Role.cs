using UnityEngine;

/// <summary>
/// Base of the characters on the road.
/// </summary>
public abstract class Role : MonoBehaviour
{
    public enum Type
    {
        Avatar,
        Boss
    }

    /// <summary>
    /// What knocked an obstacle away.
    /// </summary>
    public enum AttackSource
    {
        Avatar,
        WaterWave
    }
}
