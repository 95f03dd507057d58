using UnityEngine;

/// <summary>
/// Shakes the main camera for a moment each time it is enabled (an obstacle's animation turns it
/// on when it starts).
/// </summary>
public class ShakeTrigger : MonoBehaviour
{
	public float shakeTime = 0.5f;
	public float amplitude = 0.3f;

	float leftTime;
	Vector3 offset;
	Transform cam;

	void OnEnable()
	{
		Camera c = Camera.main;
		cam = c ? c.transform : null;
		leftTime = shakeTime;
		offset = Vector3.zero;
	}

	void LateUpdate()
	{
		if (!cam || leftTime <= 0f)
		{
			return;
		}
		leftTime -= Time.deltaTime;
		Vector3 next = leftTime > 0f ? new Vector3(Random.Range(-amplitude, amplitude), Random.Range(-amplitude, amplitude), 0f) : Vector3.zero;
		cam.position += next - offset;
		offset = next;
	}

	void OnDisable()
	{
		if (cam)
		{
			cam.position -= offset;
		}
		offset = Vector3.zero;
		leftTime = 0f;
	}
}
