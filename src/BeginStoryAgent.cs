using System;
using UnityEngine;

/// <summary>
/// The opening story: its pages show one after another (each for pageTime seconds, or until
/// tapped), then onFinish runs and the story goes away.
/// </summary>
public class BeginStoryAgent : MonoBehaviour
{
	public const string Path = "UI/BeginStory";

	[SerializeField]
	private GameObject[] pages = new GameObject[0];

	[SerializeField]
	private float pageTime = 2f;

	public event Action onFinish;

	int page = -1;
	float left;

	/// <summary>
	/// Loads the story, hidden, under a GameObject of its own.
	/// </summary>
	public static BeginStoryAgent Create()
	{
		GameObject go = UIPrefabList.Create(Path, null);
		if (go == null)
		{
			go = new GameObject("BeginStory");
			go.SetActive(false);
		}
		BeginStoryAgent agent = go.GetComponent<BeginStoryAgent>();
		if (agent == null)
		{
			agent = go.AddComponent<BeginStoryAgent>();
		}
		return agent;
	}

	public void Show()
	{
		gameObject.SetActive(true);
		for (int i = 0; i < pages.Length; i++)
		{
			pages[i].SetActive(false);
		}
		page = -1;
		NextPage();
	}

	void Update()
	{
		left -= Time.deltaTime;
		if (left <= 0f)
		{
			NextPage();
		}
	}

	void OnClick()
	{
		NextPage();
	}

	void NextPage()
	{
		if (page >= pages.Length)
		{
			return;
		}
		if (page >= 0)
		{
			pages[page].SetActive(false);
		}
		page++;
		left = pageTime;
		if (page < pages.Length)
		{
			pages[page].SetActive(true);
			return;
		}
		Destroy(gameObject);
		if (onFinish != null)
		{
			onFinish();
		}
	}
}
