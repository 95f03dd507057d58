/*
 * Builds a scrollable list of bridge stages each time it is shown. It destroys the previous rows,
 * creates one row per recipe in group 7, stacks the rows from the top down, and picks a title
 * based on how far the bridge is built. ResetPos works out ContentHeight, the largest scroll
 * offset. The up and down buttons clamp their 30-unit spring moves between 0 and that value.
 */
using UnityEngine;
using System.Collections.Generic;

public class Hlw3_BridgeContent : MonoBehaviour
{
	[SerializeField]
	private Hlw3_BridgePrefab bridgePrefab;
	[SerializeField]
	private UIScrollView scrollView;

	List<Transform> listItem;

	public int Depth
	{
		get
		{
			return scrollView.panel.depth;
		}
		set
		{
			scrollView.panel.depth = value;
		}
	}

	float ContentHeight;

	[SerializeField]
	private UILabel title;

	void Start()
	{
	}

	void Update()
	{
	}

	public void SetParam()
	{
		OnShow();
	}

    void OnEnable()
    {
        OnShow();

    }

	private void OnShow()
	{
		// The first call creates the list. Later calls destroy the old rows so they don't pile up
		// across enables.
		if(listItem == null)
		{
			listItem = new List<Transform>();
		}
		else
		{
			foreach(Transform old in listItem)
			{
				if(old != null)
				{
					Destroy(old.gameObject);
				}
			}
			listItem.Clear();
		}
		List<MixInfo> list = ComponentMgr.Instance.getMixItms(7);
        Debugger.Log("list count = " + list.Count);
        foreach(MixInfo item in list)
		{
			Hlw3_BridgePrefab prefab = CommonFunctions.CreateGO<Hlw3_BridgePrefab>(bridgePrefab);
                
			CommonFunctions.ResetTransform(prefab.transform, scrollView.transform);
            listItem.Add(prefab.transform);
            // Each row gets the recipe looked up again by its level in group 7, rather than the
            // enumerated item.
            prefab.SetParam(Params.Factory.Create(ComponentMgr.Instance.GetMixInfo(7,item.level)));
        }
        ResetPos();
        // The template is hidden after cloning so it never appears as a row.
        bridgePrefab.gameObject.SetActive(false);
        // A BuildBridge value of 11 or more selects the title1 text.
        if(StageManager.Instance.BuildBridge >= 11)
        {
            title.text = Localization.Get("BuildBirdge_title1");
        }
        else
        {
            title.text = Localization.Get("BuildBirdge_title0");
        }
	}

    /// <summary>
    /// 添加后 重置位置
    /// </summary>
	public void ResetPos()
	{
        ContentHeight = 0;
        UIPanel panel = scrollView.GetComponent<UIPanel>();

        panel.clipOffset = Vector2.zero;

		float offset = 10;
		// The cursor starts at the top edge of the visible clip region.
		float curPos = panel.GetViewSize().y / 2 + panel.finalClipRegion.y;
		
        foreach(Transform item in listItem)
		{
            // Each row is centred half its height below the cursor, then the cursor moves past the
            // other half plus a 10-unit gap. With two 144-high rows starting at 200, the centres
            // land at 128 and -26.
            curPos -= item.GetComponent< Hlw3_BridgePrefab > ().height / 2;
            item.localPosition = Vector3.up * curPos;
            curPos -= item.GetComponent< Hlw3_BridgePrefab > ().height / 2 + offset;
            ContentHeight += item.GetComponent< Hlw3_BridgePrefab > ().height + offset;
        }

        scrollView.transform.localPosition = Vector3.zero;
        // Subtracting the view height turns total content height into the scroll range. Two
        // 144-high rows give 298 minus the view height, which is negative when all rows fit.
        ContentHeight -= offset + panel.GetViewSize().y;
    }

    public void UpBtnHander()
	{
		Vector3 pos = scrollView.transform.localPosition + Vector3.up * 30;
		// Clamped to ContentHeight so the view cannot scroll past the last row.
		if(pos.y >= ContentHeight)
		{
			pos.y = ContentHeight;
		}
		SpringPanel.Begin(scrollView.gameObject, pos, 10);
	}

	public void DownBtnHander()
	{
		Vector3 pos = scrollView.transform.localPosition + Vector3.down * 30;
		if(pos.y <= 0)
		{ 
			pos.y = 0;
		}
		SpringPanel.Begin(scrollView.gameObject,pos,10 );
	}
}
