using UnityEngine;

/// <summary>
/// Shows a prop item: Init sets the item and rewinds the show tweens, PlayTween plays them.
/// </summary>
public class DisplayProp3D : MonoBehaviour
{
	[SerializeField]
	private UISprite icon;

	[SerializeField]
	private UITweener[] tweens = new UITweener[0];

	public void Init(BaseItem item)
	{
		if (icon != null)
		{
			PropInfo info = PropManager.Instance.getPoppInfo(item.id);
			icon.spriteName = info != null ? info.PropIconName : string.Empty;
		}
		for (int i = 0; i < tweens.Length; i++)
		{
			tweens[i].ResetToBeginning();
			tweens[i].enabled = false;
		}
	}

	public void PlayTween()
	{
		for (int i = 0; i < tweens.Length; i++)
		{
			tweens[i].ResetToBeginning();
			tweens[i].PlayForward();
		}
	}
}
