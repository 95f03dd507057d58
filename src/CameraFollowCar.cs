using UnityEngine;

/// <summary>
/// The run camera that follows the player's car; made on first use when the scene has none.
/// </summary>
public class CameraFollowCar : MonoBehaviour
{
	static CameraFollowCar s_instance;

	public static CameraFollowCar Instance
	{
		get
		{
			if (!s_instance)
			{
				s_instance = FindObjectOfType<CameraFollowCar>();
				if (!s_instance)
				{
					GameObject go = new GameObject("Main Camera");
					go.AddComponent<Camera>();
					s_instance = go.AddComponent<CameraFollowCar>();
				}
			}
			return s_instance;
		}
	}

	public static Camera CurrentCamera
	{
		get { return Instance.GetComponent<Camera>(); }
	}

	/// <summary>
	/// True while the camera holds still (a boss entrance) instead of following.
	/// </summary>
	public bool isWaiting { get; private set; }

	void Awake()
	{
		s_instance = this;
	}

	public void EnterWaitingMode()
	{
		isWaiting = true;
	}
}
