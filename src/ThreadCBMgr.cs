using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Runs callbacks queued from other threads on the main thread, in the next frame's Update.
/// </summary>
public class ThreadCBMgr : MonoBehaviour
{
	static readonly object sync = new object();
	static Queue<Action> queue = new Queue<Action>();

	/// <summary>
	/// Safe from any thread; the component that runs the queue sits on the Global object.
	/// </summary>
	public static void regist(Action cb)
	{
		lock (sync)
		{
			queue.Enqueue(cb);
		}
	}

	void Update()
	{
		while (true)
		{
			Action cb;
			lock (sync)
			{
				if (queue.Count == 0) return;
				cb = queue.Dequeue();
			}
			if (cb != null) cb();
		}
	}
}
