using UnityEngine;

/// <summary>
/// CommonFunctions' copy and re-parent helpers, callable on the object itself.
/// </summary>
public static class UnityObjectExtensions
{
	public static T CreateGO<T>(this T prefab) where T : Object
	{
		return CommonFunctions.CreateGO(prefab);
	}

	public static void ResetTransform(this Transform child, Transform parent)
	{
		CommonFunctions.ResetTransform(child, parent);
	}
}
