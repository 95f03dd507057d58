using System;
using UnityEngine;

/// <summary>
/// The scene camera's moves between home, the selection stands and the run. Nothing is drawn, so
/// a move ends at once and its finish callback runs.
/// </summary>
public class CameraAnim : MonoBehaviour
{
	public enum AnimId
	{
		HomeToSelect,
		SelectToHome,
	}

	static CameraAnim s_instance;
	public static CameraAnim Instance
	{
		get
		{
			if (!s_instance)
			{
				s_instance = new GameObject("CameraAnim").AddComponent<CameraAnim>();
			}
			return s_instance;
		}
	}

	/// <summary>
	/// The last move played.
	/// </summary>
	public AnimId curAnim;

	void Awake()
	{
		s_instance = this;
	}

	public void playAnim(AnimId id, Action onFinish)
	{
		curAnim = id;
		if (onFinish != null)
		{
			onFinish();
		}
	}
}
