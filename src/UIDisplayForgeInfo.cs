/*
 * Shows the player's wood and iron counts and pops up forge hints. Labels are filled on enable and
 * rewritten in Update only when ComponentMgr's counts differ from the cached ones. At most one
 * hint object exists: each PlayHint replaces it, and disabling the panel destroys it.
 */
using UnityEngine;

public class UIDisplayForgeInfo : MonoBehaviour {

	public Transform woodSprite;
	public Transform ironSprite;
	
	public UILabel woodLabel;
	public UILabel ironLabel;

	[SerializeField]
	private GameObject forgeHint_Prefab;
	private GameObject forgeHint;

	private int woodNum;
	private int ironNum;

	void Start () 
	{
		
	}

	void OnEnable()
	{
		Show();
	}

	void OnDisable()
	{
		if(forgeHint!= null)
		{
			GameObject.DestroyImmediate(forgeHint.gameObject);
			forgeHint = null;
		}
	}
	
	void Show()
	{
		woodNum = ComponentMgr.Instance.woodNum;
		ironNum = ComponentMgr.Instance.ironNum;

		woodLabel.text = string.Empty + woodNum + Localization.Get("Show_Wood");
		ironLabel.text = string.Empty + ironNum + Localization.Get("Show_Iron");
	}
	
	void Update () 
	{
		if(woodNum != ComponentMgr.Instance.woodNum)
		{
			woodNum = ComponentMgr.Instance.woodNum;
			woodLabel.text = string.Empty + woodNum + Localization.Get("Show_Wood");
		}
		
		if(ironNum != ComponentMgr.Instance.ironNum)
		{
			ironNum = ComponentMgr.Instance.ironNum;
			ironLabel.text = string.Empty + ironNum + Localization.Get("Show_Iron");
		}
	}

	public void PlayHint(HintType hintType)
	{
		// Destroying the previous hint first keeps a single hint on screen.
		if(forgeHint!= null)
		{
			GameObject.DestroyImmediate(forgeHint.gameObject);
			forgeHint = null;
		}

		forgeHint = GameObject.Instantiate(forgeHint_Prefab) as GameObject;
		forgeHint.transform.parent = transform;
		forgeHint.transform.localPosition = Vector3.zero;

		forgeHint.transform.localScale = Vector3.one;
		// The text key is Forge_Hint plus the enum's number, so CarRocket reads Forge_Hint1.
		forgeHint.GetComponent<UIForgeHint>().SetLabelText(Localization.Get("Forge_Hint"+((int)hintType)));
	}
	
	public enum HintType
	{
		NotEnough,
		CarRocket,
		CarPet
	}
}
