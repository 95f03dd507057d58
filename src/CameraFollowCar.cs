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

	float vibrateTime;
	float vibrateLeft;
	float vibrateStrength;
	Vector3 vibrateOffset;

	/// <summary>
	/// Shakes the camera for time seconds, strength units at first and fading to nothing.
	/// </summary>
	public void VibrateCamera(float time, float strength)
	{
		vibrateTime = vibrateLeft = time;
		vibrateStrength = strength;
	}

	/// <summary>
	/// After a role skill the camera stops shaking and follows the car again.
	/// </summary>
	public void OnSkillEnd()
	{
		isWaiting = false;
		vibrateLeft = 0;
	}

	void LateUpdate()
	{
		transform.localPosition -= vibrateOffset;
		vibrateOffset = Vector3.zero;
		if (vibrateLeft > 0)
		{
			vibrateLeft -= Time.deltaTime;
			Vector2 shake = Random.insideUnitCircle * vibrateStrength * Mathf.Max(vibrateLeft, 0) / vibrateTime;
			vibrateOffset = new Vector3(shake.x, shake.y, 0);
			transform.localPosition += vibrateOffset;
		}
	}
}
