/*
 * Gold coin that moves toward the driver every physics step at 25 units per second. Within 0.5
 * units it credits 10 gold, plays its clip and destroys itself.
 */
using UnityEngine;

public class BossHurtGold : MonoBehaviour {

	[SerializeField()]
	GameObject[] gold;

	public AudioClip jinbiAudio;

	private bool isjinbi = false;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void FixedUpdate()
	{
			Vector3 tarPos = SimDriving.Position;
			Vector3 curPos =this.transform.position;
			// MoveTowards never overshoots the target, so the distance can shrink to zero and the
			// 0.5 check is always met in the end.
			curPos = Vector3.MoveTowards(curPos,tarPos,Time.deltaTime*25 );
			this.transform.position = curPos;

			if(Vector3.Magnitude(curPos - tarPos) < 0.5f)
			{
                
                SceneManager.Instance.AddGoldCoinWithEvent(10);
                SoundMgr.Instance.playEffect(jinbiAudio, 1f);
                Destroy(this.gameObject);
			}
	}
}
