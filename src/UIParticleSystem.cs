using UnityEngine;

/// <summary>
/// Puts the particle system on this object at a UI depth, so it draws among the widgets.
/// </summary>
public class UIParticleSystem : MonoBehaviour
{
	public int depth;
}
