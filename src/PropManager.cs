using System;
using System.Collections.Generic;
using NSPropManager;

/// <summary>
/// The prop catalog (the PropInfo table) and the player's prop stock. A bought prop goes to the
/// stock its UseType names (start, click, fail stocks are saved in PlayerData; drop boxes last
/// until opened). Listeners hear of a picked-up prop by its Prop.Type.
/// </summary>
public class PropManager
{
	static PropManager s_instance;

	public static PropManager Instance
	{
		get
		{
			if (s_instance == null)
			{
				s_instance = new PropManager();
			}
			return s_instance;
		}
	}

	private Dictionary<int, PropInfo> dictPropInfo = new Dictionary<int, PropInfo>();
	private PropContainer container = new PropContainer();
	private EventContainer events = new EventContainer();

	/// <summary>
	/// Props allowed among the random drops of a run (switched by events and tasks).
	/// </summary>
	private HashSet<int> randomEnabled = new HashSet<int>();

	PropManager()
	{
		foreach (List<string> row in SetupMgr.ReadTable("PropInfo"))
		{
			PropInfo info = PropInfo.Parse(row);
			if (info != null)
			{
				dictPropInfo[info.PropIndex] = info;
			}
		}
		events.SetPropInfo(dictPropInfo);
		container.LoadPlaerprefs();
	}

	/// <summary>
	/// Null, with an error logged, for an index the table does not have.
	/// </summary>
	public PropInfo GetPropInfo(int propIndex)
	{
		PropInfo info = getPoppInfo(propIndex);
		if (info == null)
		{
			Debugger.LogError("unknown prop index : " + propIndex);
		}
		return info;
	}

	/// <summary>
	/// Null for an index the table does not have.
	/// </summary>
	public PropInfo getPoppInfo(int propIndex)
	{
		PropInfo info;
		dictPropInfo.TryGetValue(propIndex, out info);
		return info;
	}

	/// <summary>
	/// Adds count of the prop to the stock of its use type; a prop of use type PromptlyUse (coins,
	/// gems, role cards) is not stocked but takes its effect at once. False for an unknown prop.
	/// </summary>
	public bool OnBuyProp(int propIndex, int count)
	{
		PropInfo info = GetPropInfo(propIndex);
		if (info == null)
		{
			return false;
		}
		if (info.UseType == UseType.PromptlyUse)
		{
			IgniteProp(propIndex, count);
		}
		return container.OnBuyProp(info.UseType, propIndex, count);
	}

	/// <summary>
	/// Takes one unopened drop box out of the stock; 0 when none is left.
	/// </summary>
	public int TakeDropBox()
	{
		foreach (KeyValuePair<int, int> box in container.dictDropBoxes)
		{
			if (box.Value > 0)
			{
				int index = box.Key;
				container.dictDropBoxes[index] = box.Value - 1;
				return index;
			}
		}
		return 0;
	}

	public void RegistEvent(Prop.Type type, Action<PropInfo> cb)
	{
		events.RegistEvent(type, cb);
	}

	public void RemoveEvent(Prop.Type type, Action<PropInfo> cb)
	{
		events.RemoveEvent(type, cb);
	}

	public void SetPropRandomEnable(int propIndex, bool enable)
	{
		if (enable)
		{
			randomEnabled.Add(propIndex);
		}
		else
		{
			randomEnabled.Remove(propIndex);
		}
	}

	/// <summary>
	/// A prop for a random spot of the road: one of the props taken into a run (start props) or
	/// of those switched on by events and tasks; 0 when there is none.
	/// </summary>
	public int DrawRandomProp()
	{
		List<int> pool = new List<int>(randomEnabled);
		foreach (PropInfo info in dictPropInfo.Values)
		{
			if (info.UseType == UseType.StartUse && !pool.Contains(info.PropIndex))
			{
				pool.Add(info.PropIndex);
			}
		}
		return pool.Count > 0 ? pool[UnityEngine.Random.Range(0, pool.Count)] : 0;
	}

	/// <summary>
	/// How many of the prop the stock holds; 0 for an unknown prop.
	/// </summary>
	public int getPropNum(int propIndex)
	{
		PropInfo info = getPoppInfo(propIndex);
		return info == null ? 0 : container.GetPropNum(info.UseType, propIndex);
	}

	// ---- props in a run ----

	/// <summary>
	/// The props lying on the road between the two z values.
	/// </summary>
	public List<Prop> GetPropsBetween(float fromZ, float toZ)
	{
		List<Prop> props = new List<Prop>();
		foreach (RoadClip clip in SceneGen.Instance.GetRoadClips())
		{
			foreach (Prop prop in clip.GetComponentsInChildren<Prop>())
			{
				float z = prop.transform.position.z;
				if (z >= fromZ && z <= toZ)
				{
					props.Add(prop);
				}
			}
		}
		return props;
	}

	/// <summary>
	/// The runner picked up a prop: it is counted, its listeners hear of it, then it works at once;
	/// a drop box is kept instead, to be opened as the run ends.
	/// </summary>
	public void OnEatProp(int propIndex)
	{
		PropInfo info = getPoppInfo(propIndex);
		if (info == null)
		{
			Debugger.LogError("unknown prop index : " + propIndex);
			return;
		}
		StatisticTrigger.Instance.Trigger(StatisticType.TotalPropGot, propIndex, 1);
		events.handleOnCB(propIndex);
		if (info.UseType == UseType.DropBox)
		{
			container.OnBuyProp(info.UseType, propIndex, 1);
			return;
		}
		IgniteProp(propIndex, 1);
	}

	IPropFunctions functions;

	/// <summary>
	/// Runs the prop's effect count times over (PropFunctions, by its Prop.Type).
	/// </summary>
	public void IgniteProp(int propIndex, int count)
	{
		if (functions == null)
		{
			functions = PropFunctonFactory.Create(dictPropInfo);
		}
		functions.IgniteProp(propIndex, count);
	}

	/// <summary>
	/// Uses one of the prop from the click-use stock: it takes effect at once. False when the stock
	/// has none.
	/// </summary>
	public bool IgniteClickUseProp(int propIndex)
	{
		if (!container.IgniteClickUseProp(propIndex, 1))
		{
			return false;
		}
		IgniteProp(propIndex, 1);
		StatisticTrigger.Instance.Trigger(StatisticType.TotalFunctionItem, 1);
		return true;
	}

	/// <summary>
	/// The run starts: one of each start prop in stock, and the pending random prop, take effect.
	/// </summary>
	public void IgniteStageStartProps()
	{
		foreach (int propIndex in container.IgniteStageStartProps())
		{
			IgniteProp(propIndex, 1);
			StatisticTrigger.Instance.Trigger(StatisticType.TotalFunctionItem, 1);
		}
	}

	const string PropModelFolder = "SceneGen/Props/";

	/// <summary>
	/// Loads each prop's model once before the first run, so the first drop of a prop does not wait
	/// for the load; props without a model file are skipped.
	/// </summary>
	public void InitResources()
	{
		foreach (PropInfo info in dictPropInfo.Values)
		{
			if (!string.IsNullOrEmpty(info.PropModelName))
			{
				UnityEngine.Resources.Load<UnityEngine.GameObject>(PropModelFolder + info.PropModelName);
			}
		}
	}
}
