using UnityEngine;

/// <summary>
/// Base of the components that carry a downloadable config asset's data.
/// </summary>
public class VersionControl : MonoBehaviour
{
}
