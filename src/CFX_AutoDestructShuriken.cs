/*
 * Every half second, checks whether the particle system and its children have finished, then
 * deactivates or destroys the object.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour
{
	public bool OnlyDeactivate;
	
	void OnEnable()
	{
		// Restarts on each enable, so a pooled object that was deactivated is checked again when
		// reused.
		StartCoroutine("CheckIfAlive");
	}

	System.Collections.IEnumerator CheckIfAlive ()
	{
		while(true) {
			yield return new WaitForSeconds(0.5f);
			if(!particleSystem.IsAlive(true))
			{
				if(OnlyDeactivate) { 
					gameObject.SetActive(false);
				}
				else
					GameObject.Destroy(gameObject);
				break;
			}
		}
	}
}
