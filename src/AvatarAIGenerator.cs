using UnityEngine;

/// <summary>
/// ai 生成器
/// </summary>
public class AvatarAIGenerator : MonoBehaviour {

    [Header("AI预制")]
    [SerializeField]
    GameObject avatarAIPrefab;
    [Header("触发距离")]
    [SerializeField]
    float triggerDis;
    [Header("生成AI 位置")]
    [SerializeField]
    Transform aiTrans;
    [Header("AI 移动速度")]
    [SerializeField]
    float aiSpeed = 20;

	// Use this for initialization
	void Start () 
    {
        // Outside versus mode the generator removes itself and never spawns a rival.
        if (!Global.Instance.fightAgainst)
        {
            Destroy(this.gameObject);
        }    
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (SimDriving.Instance)
        {
            // Once the player is within triggerDis on z, in either direction, spawns a rival when
            // none runs yet and destroys itself, so only one rival appears per fight.
            if (Mathf.Abs(SimDriving.Instance.PosZ- transform.position.z)< triggerDis)
            {
                Destroy(this.gameObject);
                if (!AvatarAI.Instance)
                {
                    GameObject go = Instantiate(avatarAIPrefab) as GameObject;

                    if (aiTrans!=null)
                    {
                        go.transform.position = aiTrans.position;
                    }
                    else
                    {
                        go.transform.position = this.transform.position;
                    }
                    
                    // Overwritten each frame by UpdateSpeedAndPosition, which sets 20 or 25.
                    go.GetComponent<AvatarAI>().curSpeed = aiSpeed;
                }
            }
        }
            

        
	}
}
