/*
 * Runs the level map through a static Instance. Awake swaps the prefab fields for live instances,
 * collects the Button children in z order so that list index equals level minus 1, and caches the
 * Dalvivo and scorpion animations and the unlock effect. SetDalvivoPos places the Dalvivo
 * character on a level button, optionally with an unlock effect, and restarts the coroutine loops
 * that turn it idly and make the scorpion provoke. Update counts down two AIInfo battle result
 * timers each frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MapControl : MonoBehaviour {

    private enum ScorpionState{
        idel,
        provoke,
        
    }

	public GameObject guanqia;
    public GameObject guanqia_camera;

    public static MapControl Instance;

    private List<Transform> button_levels;

    private Animation ani_dalvivo;
    private Animation ani_scorpion;
    private ScorpionState scorpionState_cur;
    private GameObject effect_unlock_GO;

    private TweenPosition tw_pos;
    protected Vector3 pos_start;

    private int speakTimes;
    void Awake()
    {
        Instance = this;
        // Captured from the prefab camera before the field is replaced; UpdateCameraPos offsets
        // from this point.
        pos_start = guanqia_camera.transform.position;
        guanqia = Instantiate(guanqia) as GameObject;
        guanqia_camera = Instantiate(guanqia_camera) as GameObject;
        guanqia_camera.SetActive(false);
        // guanqia must be active while InitButtons runs, because GetComponentsInChildren without
        // includeInactive skips inactive objects. It is hidden again afterwards.
        guanqia.SetActive(true);
        InitButtons();
        ani_dalvivo = guanqia.transform.FindChild("Button_notbake/DalvivoMap").GetComponent<Animation>();
        ani_scorpion = guanqia.transform.FindChild("Button_notbake/ScorpionMap").GetComponent<Animation>();
        effect_unlock_GO = guanqia.transform.FindChild("Button_notbake/guanqiajiesuotexiao").gameObject;
        guanqia.SetActive(false);
        
    }

    public void IsShowMap(bool flag)
    {
        if (guanqia)
        {
            guanqia.SetActive(flag);
        }

        if (guanqia_camera)
        {
            guanqia_camera.SetActive(flag);
        }
    }


    public void UpdateCameraPos(float per)
    {
        // Moves the camera up to 20 units along a fixed 203.5 degree direction in the y–z plane.
        // For example, per 0.5 gives len 10, a y change of 10·cos(203.5°) ≈ -9.17, and a z change
        // of ≈ -3.99.
        float len = per * 20;
        float angle = 203.5f;
        guanqia_camera.transform.position = new Vector3(pos_start.x, pos_start.y + len * Mathf.Cos((angle * Mathf.PI) / 180), pos_start.z + len * Mathf.Sin((angle * Mathf.PI) / 180));

    }

    public void InitButtons()
    {
        //按钮根据z值从小到大排序
        Transform[] ts = guanqia.transform.FindChild("Button_notbake").GetComponentsInChildren<Transform>();
        button_levels = new List<Transform>();
        int num = 0;
        foreach (Transform t in ts)
        {
            if (t.name.Equals("Button"))
            {
                
                button_levels.Add(t);
            }
        }
        button_levels.Sort(delegate(Transform a, Transform b)
        {
            return a.position.z.CompareTo(b.position.z);
        
        });
    }

    public Vector3 GetCameraPos()
    {
        return guanqia_camera.transform.position;
    }

    public List<Transform> GetButtonsTf()
    {
        
        return button_levels;
    }

    public Vector3 GetButtonPosByLevel(int level)
    {
        // level is 1-based and must not exceed the button count; the result is shifted 0.78 in
        // negative local x.
        return GetButtonsTf()[level - 1].localPosition + new Vector3(-0.78f, 0, 0);
    }

    public Camera GetCamera()
    {
        return guanqia_camera.GetComponent<Camera>();
    }

    /// <param name="level_start">上一个通过的关卡</param>
    /// <param name="level_end">当前点击的关卡</param>
    public void SetDalvivoPos(int level_start, int level_end, bool isPlay = false)
    {
        // Stops the rotation and scorpion loops so the restarts below don't stack. speakTimes is
        // reset so the next provocation can play the sound.
        StopAllCoroutines();
        speakTimes = 0;
        int dalvivoStartLevel = 1;
        // Finds the first level among stages 101–120 that has no star; if every stage has a star,
        // it stays 1.
        for (int i = 101; i <= 120; ++i)
        {
            if (Global.Instance.starMgr.getStarByStageId(i) < 1)
            {
                dalvivoStartLevel = i - 100;
                break;
            }
        }
        // The scorpion is hidden when the target is a multiple of 5 and is that first starless
        // level.
        ani_scorpion.gameObject.SetActive(!(level_end % 5 == 0 && dalvivoStartLevel == level_end));
        // The scorpion goes to the last level of the current block of five: a first starless level
        // of 7 gives (6/5+1)·5 = 10, and a level of 5 gives 5.
        SetScorpionPos(((dalvivoStartLevel - 1) / 5 + 1) * 5);
        Vector3 endPos = GetButtonPosByLevel(level_end);
        endPos.y = 1.8f;
        if (!isPlay)
        {
            ani_dalvivo.transform.localPosition = new Vector3(endPos.x, 1.8f,endPos.z);
            ani_dalvivo.Play("map_idel");
            StartCoroutine(SetDalvivoRotate());
            return;
        }

        // In the animated case, the character starts hidden at the previous button while the
        // unlock effect plays at the target.
        Vector3 startPos = GetButtonPosByLevel(level_start);
        ani_dalvivo.transform.localPosition = new Vector3(startPos.x, 1.8f, startPos.z);
        ani_dalvivo.gameObject.SetActive(false);
        effect_unlock_GO.SetActive(false);
        effect_unlock_GO.transform.localPosition = endPos;
        effect_unlock_GO.SetActive(true);
        StartCoroutine(EffectUnLock(endPos));

        // The yaw is 180 minus the unsigned angle between the two button positions, taken as
        // vectors from the local origin.
        ani_dalvivo.transform.localEulerAngles = new Vector3(0, 180 - Vector2.Angle(new Vector2(startPos.x, startPos.z), new Vector2(endPos.x, endPos.z)), 0);
    }

    IEnumerator EffectUnLock(Vector3 pos)
    {
        // The character appears at the target after 0.9 s. The effect is hidden 0.7 s later, and
        // OnFinish resumes idle behaviour and calls MapInstance.handleOnClick.
        yield return new WaitForSeconds(0.9f);
        ani_dalvivo.transform.localPosition = pos;
        ani_dalvivo.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.7f);
        effect_unlock_GO.SetActive(false);
        OnFinish();

    }

    private void OnFinish()
    {
        ani_dalvivo.Play("map_idel");
        StartCoroutine(SetDalvivoRotate());
        MapInstance.Instance.handleOnClick();
    }

    IEnumerator SetDalvivoRotate()
    {
        // Each run waits 3–6 s, turns the yaw by 90–199 degrees over 0.2 s, and starts a fresh
        // copy, so it repeats until StopAllCoroutines.
        yield return new WaitForSeconds(3f + Random.Range(0f, 3f));
        TweenRotation.Begin(ani_dalvivo.gameObject, 0.2f, Quaternion.Euler(new Vector3(0, ani_dalvivo.transform.localEulerAngles.y + Random.Range(90, 200), 0)));
        StartCoroutine(SetDalvivoRotate());
    }

    private void SetScorpionPos(int level)
    {
        Vector3 pos = GetButtonPosByLevel(level);
        ani_scorpion.transform.localPosition = new Vector3(pos.x, 1.87f, pos.z);
        ani_scorpion.Play("map_idel");
        scorpionState_cur = ScorpionState.idel;
        StartCoroutine(ScorpionProvoke());
    }

    IEnumerator ScorpionProvoke()
    {
        yield return new WaitForSeconds(4f + Random.Range(0f, 3f));
        ani_scorpion.Play("map_provoke");
        // The sound plays on provocations 0, 10, 20 and so on, and only while the stage select
        // window is shown; the count still rises when no sound plays.
        if (SceneGen.Instance.IsShowWin_StageSelect && speakTimes % 10 == 0)
        {
            SoundMgr.Instance.playEffect(EffectMusic.MapBoss);
        }
        speakTimes++;
        StartCoroutine(ScorpionIdle());
    }

    IEnumerator ScorpionIdle()
    {
        yield return new WaitForSeconds(1.567f);
        ani_scorpion.Play("map_idel");
        StartCoroutine(ScorpionProvoke());
    }
    

    public float GetAngle(Vector2 to)
    {
        float signed_angle = Vector2.Angle(new Vector2(0, 1), to);
        // Signed angle from +y: (1,1) gives 45 and (-1,1) gives -45.
        return to.x >= 0 ? signed_angle : -signed_angle;

    }

    void Update()
    {
        UpdateBattleResult();
    }
    private void UpdateBattleResult()
    {
        // In WaitTime the record counts down, and it switches to WaitShow on the frame after the
        // time reaches 0 or less. For example, 0.01 left with a 0.016 frame gives -0.006, and the
        // switch happens on the next frame.
        if (AIInfo.lastAIInfo.BattleResultStateLast == LastAIInfo.WaitResultState.WaitTime)
        {
            if (AIInfo.lastAIInfo.BattleResultTimeLast > 0)
            {
                AIInfo.lastAIInfo.BattleResultTimeLast -= Time.deltaTime;
            }
            else
            {
                AIInfo.lastAIInfo.BattleResultStateLast = LastAIInfo.WaitResultState.WaitShow;
            }
        }

        if (AIInfo.tmpAIInfo.BattleResultStateLast == LastAIInfo.WaitResultState.WaitTime)
        {
            if (AIInfo.tmpAIInfo.BattleResultTimeLast > 0)
            {
                AIInfo.tmpAIInfo.BattleResultTimeLast -= Time.deltaTime;
            }
            else
            {
                AIInfo.tmpAIInfo.BattleResultStateLast = LastAIInfo.WaitResultState.WaitShow;
            }
        }
    }
}
