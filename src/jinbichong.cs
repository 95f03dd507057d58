/*
 * Scene singleton, set in Awake. While a stage is running and a current pet exists, it counts down
 * 30 seconds, then sets isChange and restarts the countdown. CloneGlodBrick spawns the gold-brick
 * prefab under a mount.
 */
using UnityEngine;

public class jinbichong : MonoBehaviour
{
	public GameObject goldBrick;
    public bool isChange= false;

    private static jinbichong _instance;
    public float Timer = 30;
    public static jinbichong Instance
    {
        get
        {
            return _instance;
        }
    }
    void Awake()
    {
        _instance = this;
    }
    void Start()
    {
    }
    void Update()
    {
		// Reading CurPetIndex can adopt the first owned pet as current, so this check may change
		// PetManager state.
		if(SceneManager.IsInStage&&PetManager.Instance.CurPetIndex!=0 )
		{
			Timer-=Time.deltaTime;
			if(Timer <=0)
			{
				isChange=true;
				Timer=30f;
			}
		}
    }
	public Prop CloneGlodBrick( Transform t,Transform propMount )
	{// instan gold brick and set parent as proMount
		GameObject brick=Instantiate(goldBrick)as GameObject ;
		Prop goldProp= brick .GetComponent<Prop>( );
		brick.transform.parent=propMount.transform;
		// Uses t's local position as a position inside propMount, not t's world position.
		brick. transform.localPosition=t.localPosition ;
		return goldProp;
    }
}
