using UnityEngine;

/// <summary>
/// How a number drawn with art sprites is laid out; the format is a string.Format pattern.
/// </summary>
public class ArtNumberStrategyForInt : MonoBehaviour
{
	protected string mFormat = "{0}";

	public virtual void SetFormat(string format)
	{
		mFormat = format;
	}
}
