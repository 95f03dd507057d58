using UnityEngine;

/// <summary>
/// The copyright screen shown after the opening story. It goes on to Home after showTime
/// seconds, on a tap, or when the QQ login answers.
/// </summary>
public class CopyrightWindow : UIDisplayBase
{
	[SerializeField]
	private float showTime = 2f;

	public static CopyrightWindow Instance { get; private set; }

	float left;

	void Awake()
	{
		Instance = this;
	}

	protected override void OnShow()
	{
		left = showTime;
	}

	protected override void OnHide()
	{
		// Shown once per start: gone when left.
		Destroy(gameObject);
	}

	protected override void OnUIDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	public void QQLoginCallBack()
	{
		GoHome();
	}

	void OnClick()
	{
		GoHome();
	}

	void Update()
	{
		left -= Time.deltaTime;
		if (left <= 0f)
		{
			GoHome();
		}
	}

	void GoHome()
	{
		if (isShowing)
		{
			UIWindowMount.ChangeWindow(UIWindowId.Home, null);
		}
	}
}
