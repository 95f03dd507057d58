/*
 * Shows one bridge-stage row from the MixInfo passed to SetParam. At or below the built bridge
 * level it shows a tick on a white background; above it, the tick is hidden on a grey background.
 * It also shows a localized description with a done or pending hint, and the four material counts.
 */
using UnityEngine;
using System.Collections.Generic;

public class Hlw3_BridgePrefab : MonoBehaviour {
	protected MixInfo mParam;

	[SerializeField]
	private GameObject gou;
    [SerializeField]
    private UISprite gou_bg;

    [SerializeField]
	private UILabel label_pro;

	[SerializeField]
	private List<UILabel> labels;

	private int level;
    public float height = 144f;

	void Start() {

	}

	public void SetParam(Params.Param param)
	{
		mParam = param.Getobject() as MixInfo;
		OnShow();
	}

	void OnShow()
	{
		int bridgeLevel = StageManager.Instance.BuildBridge;
		
		level = mParam.level;
		if(level <= bridgeLevel)
		{
			gou.SetActive(true);
            gou_bg.color = Color.white;
		}
		else
		{
			gou.SetActive(false);
            gou_bg.color = new Color(191f / 255f, 189f / 255f, 193f / 255f);
        }
		// Keys are built by appending the level and then "1" or "0". For example, a built level 3
		// reads BuildBirdge_pro3 followed by BuildBirdge_Hint1.
		label_pro.text = Localization.Get("BuildBirdge_pro" + level) + Localization.Get("BuildBirdge_Hint" + (level <= bridgeLevel ? "1":"0"));
         
		for(int i = 0;i < 4;i++)
		{
			labels[i].text = mParam.listMixComponent[i].Count.ToString();
		}
	}
}
