using UnityEngine;

/// <summary>
/// A price widget: the icon and label of its UIPrice_sub show the price.
/// </summary>
public class UIPrice : MonoBehaviour
{
	[SerializeField]
	private UIPrice_sub price = new UIPrice_sub();

	public void setPrice(BasePrice p)
	{
		price.setPrice(p);
	}
}
