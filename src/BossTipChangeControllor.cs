/*
 * On Start it switches to the boss music and shows the boss HP bar, then removes its own
 * GameObject once a countdown runs out.
 */
using UnityEngine;

public class BossTipChangeControllor : MonoBehaviour 
{
    private BossTipChangeControllor _instance;
    /// <summary>
    /// Seconds left before the GameObject is destroyed; at 60 frames per second that is about 162
    /// frames.
    /// </summary>
    private float lefttime = 2.7f;
    public BossTipChangeControllor Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new BossTipChangeControllor();
            }
            return _instance;
        }
    }
    // Use this for initialization
    void Start () {
        SoundMgr.Instance.play(BgMusic.Boss);
        UIBossHp_New.Instance.OnShowBossHp();
    }
	
	// Update is called once per frame
	void Update () {
        lefttime -= Time.deltaTime;
        if(lefttime<=0)
        {
            Destroy(this.gameObject);
        }
	}
}
