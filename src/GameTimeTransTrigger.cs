/*
 * Marks a stretch of road as a game time transition. When the simulated car's z reaches this
 * object's z, SceneGen.IsInGameTimeTrans is set to true. When the car's z reaches the end position
 * given to SetEndPos, the flag is cleared and this object is destroyed. Instance points at the
 * enabled trigger.
 */
using UnityEngine;

public class GameTimeTransTrigger : MonoBehaviour 
{

	// Use this for initialization
    private bool Triggered = false;
	void Start () 
    {
        Debugger.Log("GameTimeTransTrigger");
	}

	// Update is called once per frame
	void Update () {

        if (!Triggered && SimDriving.Instance)
        {
            if (SimDriving.Position.z >= this.transform.position.z)
            {
                Triggered = true;
                SceneGen.Instance.IsInGameTimeTrans = true;
            }
        }

        if (Triggered && SimDriving.Instance && SimDriving.Position.z >= roadEndPos.z)
        {
            Debugger.Log("Destory");
            SceneGen.Instance.IsInGameTimeTrans = false;
            Destroy(this.gameObject);
        }
	}

    public static GameTimeTransTrigger Instance = null;

    private Vector3 roadEndPos = Vector3.zero;

    void OnEnable()
    {
        Instance = this;
    }

    void OnDisable()
    {
        Instance = null;
    }

    public void SetEndPos(Vector3 endPos) 
    {
        roadEndPos = endPos;
    }
}
