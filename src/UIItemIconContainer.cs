using UnityEngine;

/// <summary>
/// Marks a widget that holds an item icon (EquipIcon requires one).
/// </summary>
public class UIItemIconContainer : MonoBehaviour
{
}
