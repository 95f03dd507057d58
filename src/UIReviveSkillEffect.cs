using UnityEngine;

/// <summary>
/// The revive flash over the run window (UI prefab "UI/Run/ReviveSkillEffect"); it goes away after
/// showTime seconds.
/// </summary>
public class UIReviveSkillEffect : MonoBehaviour
{
	public float showTime = 1.5f;

	public static UIReviveSkillEffect Show(Transform parent)
	{
		GameObject prefab = UIPrefabList.GetPrefab("UI/Run/ReviveSkillEffect");
		GameObject go = prefab ? Instantiate(prefab) as GameObject : new GameObject("ReviveSkillEffect");
		CommonFunctions.ResetTransform(go.transform, parent);
		UIReviveSkillEffect effect = go.GetComponent<UIReviveSkillEffect>();
		if (!effect)
		{
			effect = go.AddComponent<UIReviveSkillEffect>();
		}
		Destroy(go, effect.showTime);
		return effect;
	}
}
