using UnityEngine;

/// <summary>
/// A button that reads "buy" or "get": SetState(true) shows the "get" face.
/// </summary>
public class Buy2GetBtn : MonoBehaviour
{
	[SerializeField]
	private GameObject buyFace;

	[SerializeField]
	private GameObject getFace;

	public void SetState(bool isGet)
	{
		if (buyFace != null)
		{
			buyFace.SetActive(!isGet);
		}
		if (getFace != null)
		{
			getFace.SetActive(isGet);
		}
	}
}
