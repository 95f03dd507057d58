using UnityEngine;

/// <summary>
/// Base of the screens and their parts. Init runs once, at Start (after the mount has handed the
/// window, dialog or tip its param); OnShow runs then and on each later enable, OnHide on each
/// disable after that, OnUIDestroy when the object goes.
/// </summary>
public class UIDisplayBase : MonoBehaviour
{
	/// <summary>
	/// Set once Init has run.
	/// </summary>
	protected bool bInited;

	/// <summary>
	/// True between OnShow and OnHide.
	/// </summary>
	protected bool isShowing;

	/// <summary>
	/// Whether the object is active in the scene.
	/// </summary>
	public bool IsEnable
	{
		get { return gameObject.activeInHierarchy; }
	}

	protected virtual void Init() { }

	protected virtual void OnShow() { }

	protected virtual void OnHide() { }

	protected virtual void OnUIDestroy() { }

	void Start()
	{
		if (bInited)
		{
			return;
		}
		bInited = true;
		Init();
		DoShow();
	}

	void OnEnable()
	{
		// Before Start the first show is left to Start, so Init always comes first.
		if (bInited)
		{
			DoShow();
		}
	}

	void OnDisable()
	{
		if (isShowing)
		{
			isShowing = false;
			OnHide();
		}
	}

	void OnDestroy()
	{
		OnUIDestroy();
	}

	void DoShow()
	{
		if (!isShowing)
		{
			isShowing = true;
			OnShow();
		}
	}
}
