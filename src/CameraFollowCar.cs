using UnityEngine;

/// <summary>
/// The camera that follows the runner.
/// </summary>
public class CameraFollowCar : MonoBehaviour
{
}
