using UnityEngine;

public class BossFirstShow : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Starts the boss camera animation and shows the boss, then shows its HP bar 4 seconds later.
    /// </summary>
    public void OnShejingfeiFinish()
    {
        CameraAnim.Instance.playAnim(CameraAnim.AnimId.FirstEnterGame_fei);
        RoleManager.Instance.ShowBoss(2101, 1);

        Invoke("OnShowBossHpDelay", 4f);
    }

    void OnShowBossHpDelay()
    {
        UIBossHp_New.Instance.OnShowBossHp();
    }
}
