/*
 * Plays a one-time boss-intro cutscene and then hands control back to the player. ShowAnim stops
 * and locks the car, detaches the camera, places it at a fixed spot ahead of the car, switches the
 * sky and starts the car's "FirstEnterGame_fei" clip. The ShowFinish coroutine waits for that
 * clip, moves the car forward, reattaches the camera and lets the player run again. The
 * isshowanimfirst flag stops the sequence from repeating until OnDisable clears it.
 */
using UnityEngine;
using System.Collections;

public class BossShow : MonoBehaviour
{
    /// <summary>
    /// Static, so it is shared by every instance; this class only ever sets it to false, in Start,
    /// at the end of ShowFinish and in OnDisable.
    /// </summary>
    public static bool IsShowingAnim = false;
    private static BossShow _instance = null;
    public static BossShow Instance
    {
        get
        {
            if (_instance == null) _instance = new BossShow();
            return _instance;
        }
    }
    void Awake()
    {
        // The scene component registers itself here, so Instance returns it from Awake onwards.
        _instance = this;
    }
    private bool isshowanimfirst;
    public void ShowAnim()
    {
        // This guard is per instance; because OnDisable resets it, disabling and re-enabling the
        // object allows the intro to play again.
        if (!isshowanimfirst)
        {
            if (shanshenmiao_door.Instance)
            {
                shanshenmiao_door.Instance.Onopendoor();
            }
            SimDriving.Instance.SwitchForwardMode(SimDriving.ForwardMode.Idle, false);
            // The camera is unparented so it does not follow the animated car; ShowFinish parents
            // it back.
            CameraFollowCar.Instance.transform.parent = null;
            SimDriving.Instance.OnPlayAnim_fei("FirstEnterGame_fei",true,true);
            SimDriving.Instance.SetControllable(false);
            CameraFollowCar.Instance.EnterWaitingMode();
            // The camera sits 100 units ahead of the car on Z with a yaw of -176, so it faces back
            // toward the car.
            CameraAnim.Instance.transform.position = new Vector3(5.69f, 18.78f, SimDriving.Instance.PosZ + 100f);
            CameraAnim.Instance.transform.eulerAngles = new Vector3(9.28f, -176f, -1.56f);
            EnvironmentSetting.Instance.OnbossShowSky();
            StartCoroutine(ShowFinish());
            isshowanimfirst = true;
        }
    }
    IEnumerator ShowFinish()
    {
        // Control is handed back 0.2 seconds before the clip ends.
        yield return new WaitForSeconds(SimDriving.Instance.anim["FirstEnterGame_fei"].length - 0.2f);
        IsShowingAnim = false;
        // The car resumes 38 units further along Z, so a car at z = 500 restarts at z = 538.
        Vector3 newpos = SimDriving.Position + new Vector3(0f, 0f, 38f);
        SimDriving.Instance.CheckPosIdx();
        SimDriving.Instance.UpdateStaticPosition(newpos, true);
        CameraFollowCar.Instance.transform.parent = SimDriving.Instance.transform;
        CameraAnim.Instance.playAnim(CameraAnim.AnimId.BossStart);
        SimDriving.Instance.SwitchForwardMode(SimDriving.ForwardMode.Run, false);
        SimDriving.Instance.SetControllable(true);
    }

    void Start()
    {
        IsShowingAnim = false;
    }

    void Update()
    {

    }
    void OnDisable()
    {
        IsShowingAnim = false;
        isshowanimfirst = false;
    }
}
