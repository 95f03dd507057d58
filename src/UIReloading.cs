/*
 * Drives an outfit panel for one role. Slot toggles pick an outfit, which is switched in
 * ReloadingSys. If the outfit is not owned, its gold or diamond price is shown so it can be
 * bought. Outfit ids combine role and slot as role*1000 + slot, and slots 1 to 3 map to
 * icons[0..2]. The panel registers with SwitchRoleSystem for its whole lifetime and listens for
 * new avatars only while enabled. show() sets which of the three ReBtns is visible after each
 * selection, purchase, slide-in or new avatar.
 */
using UnityEngine;
public class UIReloading : MonoBehaviour,IOnRoleChange
{

    public UISprite label;
    public UISprite[] icons;
    /// <summary>
    /// Set in OnEnable only while it is still null, so the first panel to be enabled keeps this
    /// reference.
    /// </summary>
    public static UIReloading Instance;
    [SerializeField]
    UITweener ReloadTween;
    public GameObject[] ReBtns;
    /// <summary>
    /// Tracks whether the tween was played forward; tOut acts only when this is false, and tIn acts
    /// only when it is true.
    /// </summary>
    bool outWindow;
    int curRole = 1;
    /// <summary>
    /// The current slot, from 1 to 3; it is used both in outfit ids and as icons[curRe - 1].
    /// </summary>
    int curRe = 1;

    [SerializeField] private UISprite payIcon;
    [SerializeField] private UILabel payLabel;

    /// <summary>
    /// Cached by show() for an outfit that is not owned, so BuyReloading charges whatever show()
    /// last read.
    /// </summary>
    WorthInfo worth;

    /// <summary>
    /// Make each guide report happen at most once per panel instance; buying and selecting are
    /// tracked separately.
    /// </summary>
    bool buyGuide;
    bool selectGuide;

    void Awake()
    {
        SwitchRoleSystem.Instance.RegistOnChange(this);
    }

    void OnDestroy()
    {
        SwitchRoleSystem.Instance.RemoveOnChange(this);
    }

	// Use this for initialization
	void Start ()
	{
        tOut();
	    show();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    /// <summary>
    /// 选定换装方案
    /// </summary>
    public void SelectReloading(GameObject obj)
    {
        UIToggle com = obj.GetComponent<UIToggle>();
        UISprite sprite = obj.GetComponent<UISprite>();

        // Only a toggle turning on switches the outfit; a toggle turning off just refreshes the
        // buttons.
        if (com.value)
        {
            if (sprite.spriteName == "h")
            {
                label.spriteName = "h" + curRole;
                label.MakePixelPerfect();
                curRe = 1;
            }
            else
            {
                // Traced: sprite h2_1 gives a last character of 1, so the label becomes h2_11 and
                // curRe becomes 2. The plain sprite h is handled above as slot 1.
                label.spriteName = sprite.spriteName + sprite.spriteName.Substring(sprite.spriteName.Length - 1, 1);
                label.MakePixelPerfect();
                curRe = int.Parse(sprite.spriteName.Substring(sprite.spriteName.Length - 1, 1)) + 1;
            }
            ReloadingSys.Instance.switchReloading(curRole, curRole * 1000 + curRe);
            SelectSkinGuide();
        }
        show();

    } 

    public void resetLabel()
    {
        // Splits the equipped id. For example, 2003 gives role 2 and slot 3, the label h2_22, and
        // the third toggle switched on. A stored slot outside 1 to 3 would index past icons.
        int curRole = ReloadingSys.Instance.getCurReload(this.curRole);
        int r1 = curRole/1000;
        curRe = curRole%1000;
        Debug.Log(curRole);
        if (curRe == 1)
        {
            label.spriteName = "h" + r1;
            label.MakePixelPerfect();
        }
        else
        {
            label.spriteName = "h" + (r1) + "_" + (curRe - 1) + (curRe - 1);
            label.MakePixelPerfect();
            Debug.Log(label.spriteName);
        }
        icons[curRe - 1].GetComponent<UIToggle>().value = true;
    }

    public void BuyReloading()
    {
        // A Gold worth maps to a Gold price, and any other worth type maps to Jewel.
        BasePrice rePrice = BasePrice.Create(
               (worth.type == WorthType.Gold) ? PriceType.Gold : PriceType.Jewel,
               worth.count);
        // On success the outfit is recorded as bought and the buttons refresh. Buying slot 3
        // reports the SwitchSkin guide step once.
        ExpendMgr.instance.Buy("Skin", rePrice, (success) =>
        {
            if (success)
            {
                Debug.Log("Role:" + curRole + ", Re:" + (curRole * 1000 + curRe));
                ReloadingSys.Instance.buyReloading(curRole, curRole * 1000 + curRe);
                show();
                if (curRe == 3 && !buyGuide)
                {
                    GuideMgr.Instance.OnCmdDone(GuideId.SwitchSkin);
                    buyGuide = true;
                }
            }
        }, false);
    }
    /// <summary>
    /// 重置换装界面图片
    /// </summary>
    /// <param name="iRoleIndex">换装的对象，0:男，1:女。-1:不进行性别变化。</param>
    public void resetIcon(int iRoleIndex = -1)
    {
        Debug.Log("resetIcon");
        curRole = iRoleIndex != -1 ? iRoleIndex : CurPlayerData.Instance.avatarData.roleIndex;
        Debug.Log(iRoleIndex);

        // Slot 1 always uses the plain h sprite. Slots 2 and 3 embed the role, so role 1 gives
        // h1_1 and h1_2, and SelectReloading parses these names back into slots.
        icons[0].spriteName = "h";
        icons[1].spriteName = string.Format("h{0}_1", curRole);
        icons[2].spriteName = string.Format("h{0}_2", curRole);
        resetLabel();
    }


    void OnEnable()
    {
        // Rebuilds the icons and label from the equipped outfit before the Mark sprites are set
        // below.
        resetIcon();
        if (Instance == null)
        {
            Instance = this;
        }

        int curRole = ReloadingSys.Instance.getCurReload(this.curRole);
        int r1 = curRole/1000;
        curRe = curRole%1000;
        for (int i = 0; i < 3; i++)
        {
            if (curRe != i + 1)
            {
                // Hides the Mark of every slot except the equipped one, which shows it.
                icons[i].gameObject.transform.FindChild("Mark").GetComponent<UISprite>().alpha = 0;
            }
            else
            {
                icons[i].gameObject.transform.FindChild("Mark").GetComponent<UISprite>().alpha = 1;
            }
        }
        // Paired with the removal in OnDisable, so each enable leaves exactly one subscription.
        RoleManager.Instance.onGetNewAvatar += cb_getNewAvatar;
    }

    void OnDisable()
    {
        RoleManager.Instance.onGetNewAvatar -= cb_getNewAvatar;
    }
    public void SelectSkinGuide()
    {
        Debug.Log( "SelectSkinGuide" );
        if (curRe == 3 && !selectGuide)
        {
            selectGuide = true;
            GuideMgr.Instance.OnCmdDone(GuideId.SwitchSkin);
        }
    }
    public void tOut(){
		if(!outWindow){
			outWindow = true;
			ReloadTween.PlayForward();
		}
	}
	public void tIn(){
		// Slides back in only when the panel is out and the role has more than one outfit entry.
		// It then refreshes the buttons and the Mark sprites the same way OnEnable does.
		if(outWindow&&ReloadingSys.Instance.configRe.GetRoleReInfo(curRole).Count!=1){
			outWindow = false;
			ReloadTween.PlayReverse();
            show();
            int curRole = ReloadingSys.Instance.getCurReload(this.curRole);
            int r1 = curRole / 1000;
            curRe = curRole % 1000;
            for (int i = 0; i < 3; i++)
            {
                if (curRe != i + 1)
                {
                    icons[i].gameObject.transform.FindChild("Mark").GetComponent<UISprite>().alpha = 0;
                }
                else
                {
                    icons[i].gameObject.transform.FindChild("Mark").GetComponent<UISprite>().alpha = 1;
                }
            }
		}
	}

    public void show()
    {
        // Three states. If the avatar is not purchased, only ReBtns[1] shows. If it is purchased
        // and the outfit is owned, ReBtns[2] shows. If it is purchased but the outfit is not
        // owned, ReBtns[0] shows with the price, using the coin icon for gold and the diamond icon
        // otherwise.
        if (RoleManager.Instance.IsAvatarPurchased(CurPlayerData.Instance.curRoleUid))
        {
            if (ReloadingSys.Instance.isOwnReloading(curRole, curRole * 1000 + curRe))
            {
                ReBtns[0].SetActive(false);
                ReBtns[2].SetActive(true);
            }
            else
            {
                worth = ReloadingSys.Instance.getReInfo(curRole, curRole * 1000 + curRe).worth;
                if (worth.type == WorthType.Gold)
                {
                    payIcon.spriteName = "CoinIcon";
                }
                else
                {
                    payIcon.spriteName = "diamond";
                }
                payLabel.text = worth.count.ToString();
                ReBtns[0].SetActive(true);
                ReBtns[2].SetActive(false);
            }
            ReBtns[1].SetActive(false);
        }
        else
        {
            ReBtns[0].SetActive(false);
            ReBtns[1].SetActive(true);
            ReBtns[2].SetActive(false);
        }
    }
    public void tUpdate(){
		
	}

    /// <summary>
    /// The uid is ignored; any new avatar can change the purchased state that show() checks.
    /// </summary>
    void cb_getNewAvatar(uint uid)
    {
        show();
    }
}
