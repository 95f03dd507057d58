/*
 * Mirrors UserInfo.EndlessScore into the attached TextMesh each frame, clamped at zero, rewriting
 * text only on change.
 */
using UnityEngine;

public class UIHighScore : MonoBehaviour
{
	TextMesh text;
	int lastScore = -1;

	void Awake ()
	{
		text = GetComponent<TextMesh> ();
	}

	void Update ()
	{
		int score = UserInfo.EndlessScore;
		if (score < 0)
						score = 0;
		if (lastScore != score) {
			lastScore = score;
			text.text = lastScore.ToString ();
		}
	}
}
