/*
 * Shows a text hint, then destroys its own GameObject once about 1.2 seconds of frame time have
 * passed.
 */
using UnityEngine;

public class UIForgeHint : MonoBehaviour
{
	[SerializeField]UILabel label;
	private float curTime;
	private float goalTime=1.2f;

	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(goalTime < 0)
		{
			DestroyImmediate(gameObject);
		}else
		{
			goalTime -= Time.deltaTime;
		}
	}

	public void SetLabelText(string str)
	{
		label.text = str;
	}
}
