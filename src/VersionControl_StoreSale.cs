using UnityEngine;

/// <summary>
/// The downloadable store-sale asset: the sale config and the store box pictures (normal and on
/// sale).
/// </summary>
public class VersionControl_StoreSale : MonoBehaviour
{
	public ConfigStoreSale config;
	public Texture tex1;
	public Texture tex2;
	public Texture tex3;
	public Texture tex4;
	public Texture texSale;
}
