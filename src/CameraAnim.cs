using System;
using UnityEngine;

/// <summary>
/// The scene camera's moves between home, selection and the run. Nothing is drawn: playAnim keeps
/// the move that is playing and calls back at once, as when the move has reached its end.
/// </summary>
public class CameraAnim : MonoBehaviour
{
	public enum AnimId
	{
		None,
		EnterHome,
		HomeToSelect,
		SelectToHome,
		HomeToRunning,
		StartRunning_Normal,
		StartRunning_Endless,
		StartRunning_Fightning,
		FirstEnterGame_fei,
		FirstEnterGame_run,
		BossStart,
	}

	static CameraAnim s_instance;
	public static CameraAnim Instance
	{
		get
		{
			if (!s_instance)
			{
				s_instance = FindObjectOfType<CameraAnim>();
				if (!s_instance)
				{
					s_instance = new GameObject("CameraAnim").AddComponent<CameraAnim>();
				}
			}
			return s_instance;
		}
	}

	/// <summary>
	/// The move played last.
	/// </summary>
	public AnimId curAnim = AnimId.None;

	public void playAnim(AnimId id, Action onFinish = null)
	{
		curAnim = id;
		if (onFinish != null)
		{
			onFinish();
		}
	}
}
