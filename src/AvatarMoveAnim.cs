using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Slides a role's character off its stand and back when the role is switched.
/// </summary>
public class AvatarMoveAnim : MonoBehaviour
{
	public Vector3 outOffset = new Vector3(-3f, 0f, 0f);

	public float duration = 0.3f;

	Vector3 home;

	/// <summary>
	/// Moves the character out from where it stands, then calls onDone. In a run the character is
	/// the runner, off its stand: it stays where it runs.
	/// </summary>
	public void moveout(Action onDone)
	{
		StopAllCoroutines();
		if (SceneManager.IsInStage)
		{
			onDone();
			return;
		}
		home = transform.localPosition;
		StartCoroutine(Move(home, home + outOffset, onDone));
	}

	/// <summary>
	/// Moves the character in from the side onto where it stands.
	/// </summary>
	public void movein()
	{
		StopAllCoroutines();
		if (SceneManager.IsInStage)
		{
			return;
		}
		home = transform.localPosition;
		StartCoroutine(Move(home + outOffset, home, null));
	}

	IEnumerator Move(Vector3 from, Vector3 to, Action onDone)
	{
		for (float t = 0f; t < duration; t += Time.deltaTime)
		{
			transform.localPosition = Vector3.Lerp(from, to, t / duration);
			yield return null;
		}
		transform.localPosition = to;
		if (onDone != null)
		{
			onDone();
		}
	}
}
