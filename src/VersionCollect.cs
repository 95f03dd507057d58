using UnityEngine;

/// <summary>
/// The art of one collect-rank event, shipped as the main object of a downloadable bundle: the
/// event's icons, and the model, texture and position that replace the collected prop's.
/// </summary>
public class VersionCollect : MonoBehaviour
{
    public Texture2D BigIcon;
    public Texture2D SmallIcon;
    public Mesh PropMesh;
    public Texture PropTexture;
    public Vector3 offsetPos;
}
