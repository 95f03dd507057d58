/*
 * Plays one animation on a referenced object when the driving simulation's position passes this
 * object's z position, chosen by the configured lane rather than at random. Awake caches the
 * Animation and any parent Obstacle. Update checks each frame until the trigger fires once, then
 * switches collider boxes, smoke, camera shake and a delayed sound. OnEnable clears the latch and
 * hides those objects, so enabling the component again arms it for another pass.
 */
using UnityEngine;
using System.Collections;

public class AnimationRandomTrigger : MonoBehaviour
{
	//引用要播放动作的对象
	[Header("引用要播放动作的对象")]
	public GameObject obstacleObject;
	//引用对象要播放的动作列表(按左右中顺序排放)
	[Header("引用对象要播放的动作列表(按左右中顺序排放)")]
	public AnimationClip[] animationClip; 

	/// <summary>
	/// One-shot latch: set on firing so Update does nothing more until OnEnable resets it.
	/// </summary>
	private bool Triggered = false;
	private ShakeTrigger refShakeTrigger;
    /// <summary>
    /// Cached in Awake so Update does not look up the parent each frame.
    /// </summary>
    private bool IsParentObstacle;
	private Obstacle obstacle;

	public enum ObstaclePos
	{
		Left=0,
		Mid=1,
		Right=2
	}
	
	//配置路段左中右
	[Header("配置路段左中右")]
	public ObstaclePos obstaclePos = ObstaclePos.Mid;

	//播放动作时是否要使摄像机抖动
	[Header("播放动作时是否要使摄像机抖动")]
	public bool IgniteShakeTrigger = true;
	//播放的音效
	[Header("播放的音效")]
	public AudioClip AnimAudioClip;
	//播放动作后多少秒之后播放音效
	[Header("播放动作后多少秒之后播放音效")]
	public float PlayAudioAfterSeconds = 1.0f;
	//动作对应的碰撞Box触发
	[Header("动作对应的碰撞Box触发")]
	public GameObject ColliderL;
	public GameObject ColliderR;
	public GameObject ColliderM;
	public GameObject SmokeEff;

	private Animation anim;
	// Use this for initialization
	void Awake (){
		// Searches this object and its parents; without an Obstacle, health is never checked.
		obstacle = GetComponentInParent<Obstacle>();
		IsParentObstacle = obstacle != null;
		// obstacleObject must carry an Animation component, because Update crossfades through it.
		anim = obstacleObject.GetComponent<Animation>();
	}
	// Update is called once per frame
	void Update () {
		if(!Triggered)
		{
            // With a parent Obstacle, the trigger fires only while its LeftHP is above zero.
            if(!IsParentObstacle || (obstacle && obstacle.LeftHP > 0))
            {
                if (SimDriving.Instance != null)
                {
                    // Fires on the first frame the position's z reaches or passes this transform's
                    // z.
                    if (SimDriving.Position.z >= transform.position.z)
                    {
                        Triggered = true;

                        string animationName = string.Empty;

                        // The clip index comes from this switch, not from the enum value: Left
                        // uses element 0, Right element 1 and Mid element 2, so Mid (value 1)
                        // still plays animationClip[2].
                        switch (obstaclePos)
                        {
                            case ObstaclePos.Left:
                                animationName = animationClip[0].name;
                                if (ColliderL != null)
                                {
                                    ColliderR.SetActive(false);
                                    ColliderL.SetActive(true);
                                }
                                break;
                            case ObstaclePos.Right:
                                animationName = animationClip[1].name;
                                if (ColliderL != null)
                                {
                                    ColliderL.SetActive(false);
                                    ColliderR.SetActive(true);
                                }
                                break;
                            case ObstaclePos.Mid:
                                animationName = animationClip[2].name;
                                if (ColliderL != null)
                                {
                                    ColliderL.SetActive(true);
                                    ColliderR.SetActive(true);
                                }
                                break;
                        }

                        if (ColliderM != null)
                            ColliderM.SetActive(true);	
                        // Blends into the chosen clip over 0.2 seconds.
                        anim.CrossFade(animationName, 0.2f);
                        if(SmokeEff)
                            SmokeEff.SetActive(true);
                        if (IgniteShakeTrigger && refShakeTrigger)
                            refShakeTrigger.enabled = true;
                        // The sound is scheduled rather than played here, so it lags the animation
                        // by PlayAudioAfterSeconds.
                        if (AnimAudioClip)
                            StartCoroutine(PlayAnimAudio());
                    }
                }
            }
		}
	}

	private void RandomAnimation()
	{
		int index = Random.Range(0,animationClip.Length);

		if(animationClip[index].name == "StretchIdleL")
		{
			if(ColliderL == null)
				return;
			ColliderL.SetActive(true);
			ColliderR.SetActive(false);
		}
		if(animationClip[index].name == "StretchIdleR")
		{
			if(ColliderL == null)
				return;
			ColliderL.SetActive(false);
			ColliderR.SetActive(true);
		}
		if(animationClip[index].name == "StretchIdle")
		{
			if(ColliderL == null)
				return;
			ColliderL.SetActive(true);
			ColliderR.SetActive(true);
		}
		anim.CrossFade(animationClip[index].name, 0.2f);
	}
	
	private IEnumerator PlayAnimAudio()
	{
		// With the default of 1.0, the effect plays one second after the trigger.
		yield return new WaitForSeconds(PlayAudioAfterSeconds);
		SoundMgr.Instance.playEffect(AnimAudioClip, 1.0f);
	}

	private void OnEnable(){
        Triggered = false;

        // Disabled here and enabled again when the trigger fires.
        if (IgniteShakeTrigger && refShakeTrigger != null)
            refShakeTrigger.enabled = false;

		if(ColliderL != null)
		{
			ColliderL.SetActive(false);
			ColliderR.SetActive(false);
		}

		if (ColliderM != null)
			ColliderM.SetActive(false);

		if(SmokeEff)
			SmokeEff.SetActive(false);
	}

	private void OnDisable(){
	}

	/// <summary>
	/// In the editor, draws a blue 12 by 8 by 1 box centred on the point whose z sets the trigger
	/// line.
	/// </summary>
	private void OnDrawGizmos() {
		Gizmos.color = Color.blue;
		Vector3 size = new Vector3(12, 8, 1);
		Vector3 center = transform.position;
		Gizmos.DrawWireCube(center, size);
	}
}
