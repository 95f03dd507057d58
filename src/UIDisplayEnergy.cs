/*
 * Drives the energy gauge and skill prop button each frame. Update picks a state from the skill
 * timer, the igniting flag and the scene's energy. UpdateState then pushes a 0..1 progress to the
 * slider and, on a state change, starts or stops the effect and plays the full sound. The prop
 * icon gets Active at full energy, Disable while the skill runs or ignites, and Normal otherwise.
 * The mask hides when full or when a skill consumable is held. OnShow must run first, since it
 * caches the manager and threshold.
 */
using UnityEngine;

public class UIDisplayEnergy : UIDisplayBase
{
	[SerializeField]
	private UISlider scoreBar;

    [SerializeField]
    private UISprite front;
    [SerializeField]
    private UIEffectPlay effect;
    [Header("能量、正常倒计时、最后几秒")]
    [SerializeField]
    private UISprite[] sprites;

    private SceneManager mgr;

    private float fullEnergy;


    private enum State
    {
        None,
        Energy,
        FullEnergy,
        Normal,
        LastSeconds,
    }

    private State mState;

    [SerializeField]
    [Header("道具按钮")]
    private UIPropSkillIcon propIcon;

    [SerializeField]
    private AudioClip fullAudio;

    [SerializeField]
    private float blinkPeriod = 0.5f;

    private float blinkLeftTime;

    private int curSpriteIndex;
    public UISprite Mask;
    [SerializeField]
    private TweenScale ts_head;
    [SerializeField]
    private TweenScale ts_head_active;
    private bool isPlayTsHead;
    protected override void OnShow()
    {
        mgr = SceneManager.Instance;
        // Cached once here. The energy fraction is mgr.Energy divided by this, so 30 of 60 gives
        // 0.5 on the bar.
        fullEnergy = mgr.GetCurrentEnergyThreshold();
        propIcon.Init();
		ts_head.enabled=false;
    }

    void Update()
    {
        UIPropSkillIcon.State PropState = UIPropSkillIcon.State.Normal;

        SkillTimer timer = SimDriving.Instance.DalvivoSkillTimer;
        if (timer == null)
        {
            if (SimDriving.Instance.IsIgnitingSkill)
            {
                UpdateOnDelayIgnite();
                PropState = UIPropSkillIcon.State.Disable;
            }
            else if (Mathf.Abs(mgr.Energy - fullEnergy) <= float.Epsilon)
            {
                // Full counts only when energy equals the threshold within float.Epsilon, so
                // energy just under it still shows as Energy.
                UpdateFullEnergy();
                PropState = UIPropSkillIcon.State.Active;
            }
            else
            {
                UpdateByEnergy();
            }
        }
        else
        {
            PropState = UIPropSkillIcon.State.Disable;
            // More than 3 seconds left shows the normal countdown. The last 3 seconds switch to
            // LastSeconds, which also blinks.
            if (timer.leftTime > 3)
            {
                UpdateLeftTimeNormal(timer);
            }
            else
            {
                UpdateLeftTimeLastSeconds(timer);
            }
        }

        if (mState == State.LastSeconds)
        {
            BlinkSprite();
        }

        propIcon.Update(PropState);
        if (mState == State.FullEnergy || PropManager.Instance.getPropNum(SysConfig.Instance.IdMap_SkillConsumable) > 0) {
            Mask.gameObject.SetActive(false);
        }
		else
            Mask.gameObject.SetActive(true);
       
    }
	private void SetValue(float v){
		if(scoreBar.value!=v){
			scoreBar.value = v;
		}
		// isPlayTsHead makes the head tweens play once when the bar reaches full and reset once
		// when it falls below, instead of every frame.
		if(scoreBar.value>=1){
			if(!isPlayTsHead){
				isPlayTsHead = true;
				this.ts_head.enabled=false;
				ts_head.PlayForward();
				ts_head_active.PlayForward();
			}
		}
		else{
			if(isPlayTsHead){
				isPlayTsHead = false;
				ts_head.ResetToBeginning();
				ts_head_active.ResetToBeginning();
				this.ts_head.enabled=false;
			}
		}
	}
    private void UpdateByEnergy()
    {
        UpdateState(State.Energy, mgr.Energy / fullEnergy);
    }

    private void UpdateFullEnergy()
    {
        UpdateState(State.FullEnergy, 1);
    }

    private void UpdateLeftTimeNormal(SkillTimer timer)
    {
        UpdateState(State.Normal, timer.leftTime / timer.period);
    }

    private void UpdateLeftTimeLastSeconds(SkillTimer timer)
    {
        
        // Blink timing restarts only on entering LastSeconds, so later calls in that state keep
        // the running blink.
        if (mState != State.LastSeconds)
        {
            blinkLeftTime = blinkPeriod;
            curSpriteIndex = 4;
        }
        UpdateState(State.LastSeconds, timer.leftTime / timer.period);
    }

    private void UpdateOnDelayIgnite()
    {
        UpdateState(State.Normal, 1);
    }

    private void UpdateState(State state, float progress)
    {
        SetValue(progress);

        // Effect and sound respond only to a change of state, so staying full does not replay the
        // sound each frame.
        if (mState != state)
        {
            mState = state;
            PlayEffect();

            if ((state == State.FullEnergy) && (fullAudio != null))
            {
                SoundMgr.Instance.playEffect(fullAudio, 1.0f);
            }
        }
    }

    void PlayEffect()
    {
        // Energy states stop the effect, while Normal and LastSeconds (skill running or igniting)
        // play it.
        if (mState == State.None || mState == State.Energy || mState == State.FullEnergy)
        {
            effect.StopEffect();
        }
        else
        {
            effect.PlayEffect();
        }
    }

    void BlinkSprite()
    {
        blinkLeftTime -= Time.deltaTime;
        if (blinkLeftTime <= 0)
        {
            blinkLeftTime = blinkPeriod;
            SetNextSpriteIndex();
        }
    }

    void SetNextSpriteIndex()
    {
        // Toggles between 4 and 3 once per blink period, so with 0.5 s the index flips twice per
        // second.
        if (curSpriteIndex == 4)
        {
            curSpriteIndex--;
        }
        else
        {
            curSpriteIndex = 4;
        }
    }



}
