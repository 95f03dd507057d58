using UnityEngine;

public class SighRoleTip : MonoBehaviour
{
	void Start () 
    {
	}
	
	void Update () 
    {	
	}

    // event: close this ui
    public void HandOnClose()
    {
        // The close handler destroys the whole tip object, not just this component.
        Destroy(gameObject);
    }
}
