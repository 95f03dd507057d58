/*
 * Contract for store rows: a height, a position setter and an active toggle.
 */
using UnityEngine;

public interface UIStoreItemHeigh
{
	int Heigh
	{
		get;
	}

	void SetPosition(Vector3 pos);

	void SetItemActive(bool active);
}
