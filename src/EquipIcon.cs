/*
 * Empty behaviour; its attributes make Unity add a collider, widget and icon container alongside
 * it.
 */
using UnityEngine;

[RequireComponent( typeof(UnityEngine.BoxCollider) )]
[RequireComponent( typeof(UIWidget) )]
[RequireComponent( typeof(UIItemIconContainer) )]
public class EquipIcon : MonoBehaviour {
}
