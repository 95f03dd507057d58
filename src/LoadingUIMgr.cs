using System.Collections;
using UnityEngine;

/// <summary>
/// The loading screens: Loading1 covers the screen while work is done behind it, Loading3 is the
/// wait shown during a payment.
/// </summary>
public class LoadingUIMgr : MonoBehaviour
{
	public const string Loading1Path = "UI/Loading/Loading1";
	public const string Loading3Path = "UI/Loading/Loading3";

	/// <summary>
	/// Seconds Loading1 stays up before its work runs when asked to wait.
	/// </summary>
	public static float waitTime = 1f;

	static LoadingUIMgr s_instance;

	GameObject loading1;
	GameObject loading3;
	int loading1Count;

	public static void Craete()
	{
		if (s_instance != null)
		{
			return;
		}
		s_instance = new GameObject("LoadingUIMgr").AddComponent<LoadingUIMgr>();
		s_instance.loading1 = UIPrefabList.Create(Loading1Path, s_instance.transform);
		s_instance.loading3 = UIPrefabList.Create(Loading3Path, s_instance.transform);
	}

	/// <summary>
	/// Shows Loading1, runs onCovered once it is up (the next frame, or after waitTime seconds
	/// when wait is set), then hides it a frame later.
	/// </summary>
	public static void showLoading1(EventDelegate.Callback onCovered, bool wait = false)
	{
		Craete();
		s_instance.StartCoroutine(s_instance.Loading1_Coroutine(onCovered, wait));
	}

	public static void HideLoading3()
	{
		if (s_instance != null)
		{
			SetActive(s_instance.loading3, false);
		}
	}

	IEnumerator Loading1_Coroutine(EventDelegate.Callback onCovered, bool wait)
	{
		loading1Count++;
		SetActive(loading1, true);
		yield return null;
		if (wait)
		{
			float end = Time.realtimeSinceStartup + waitTime;
			while (Time.realtimeSinceStartup < end)
			{
				yield return null;
			}
		}
		try
		{
			if (onCovered != null)
			{
				onCovered();
			}
		}
		finally
		{
			loading1Count--;
		}
		yield return null;
		// Another request may have come in meanwhile; the screen stays until the last is done.
		if (loading1Count == 0)
		{
			SetActive(loading1, false);
		}
	}

	static void SetActive(GameObject go, bool active)
	{
		if (go != null)
		{
			go.SetActive(active);
		}
	}
}
