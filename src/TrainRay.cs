using UnityEngine;

public class TrainRay : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Runs on the physics step, so clearing happens at a fixed rate regardless of frame rate.
	/// </summary>
	void FixedUpdate()
	{
		RaycastHit hitInfo;
		// Casts from one unit above the train, straight back in world space, up to 7 units,
		// against the obstacle layer only.
		if (Physics.Raycast(transform.position + Vector3.up, Vector3.back, out hitInfo, 7, Layer.ObstacleLayer))
		{
			if (hitInfo.transform.GetComponent<SmallMonster>() != null)
			{
				// MonsterDie is a coroutine, so it must be started here; calling it alone would
				// not run it.
				StartCoroutine(hitInfo.transform.GetComponent<SmallMonster>().MonsterDie(Vector3.back));
			}
		}
	}
}
