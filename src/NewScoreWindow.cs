/*
 * Shows the endless-run score together with the player's current avatar model. OnShow writes the
 * score, loads the prefab for the role's current skin under rolePos on the NGUI layer and plays
 * Run at 0.8 speed. FixedUpdate then moves and rescales that model, and OnHide resets the speed
 * and destroys it. FixedUpdate reads role1, so it relies on OnShow having run first.
 */
using UnityEngine;


public class NewScoreWindow : UIDisplayBase
{
    [SerializeField]
    UILabel score;

    public GameObject rolePos;
    public GameObject rolePos1;

    GameObject role1;

    public void handleOnContinue()
    {
        EventDispatchers.Dispatch(EventKeys.EventKey_NextWindowNode, null);
    }

    protected override void OnShow()
    {
        base.OnShow();
        CameraAnim.Instance.playAnim(CameraAnim.AnimId.EnterHome);
        int achieveScore = UserInfo.EndlessScore;
        score.text = achieveScore.ToString();

        CurPlayerData.Instance.ShowAvatar();

        int skin = ReloadingSys.Instance.getCurReload(CurPlayerData.Instance.avatar.mId.iRoleIndex);
        Debugger.Log("skin:" + skin + ", RoleIndex:" + CurPlayerData.Instance.avatar.mId.iRoleIndex);
        ReloadingInfo info = ReloadingSys.Instance.getReInfo(CurPlayerData.Instance.avatar.mId.iRoleIndex, skin);
        GameObject gunM = SceneGen.Instance.reloadingList.GetReloadingPrefab(info.prefabName);
        gunM.transform.parent = rolePos.transform;
        gunM.transform.localPosition = Vector3.zero;
        gunM.transform.localRotation = Quaternion.Euler(Vector3.zero);
        // Role 1 starts smaller (0.43) than other roles (0.7), and FixedUpdate grows each toward
        // its own target, 0.73 or 1.
        if (CurPlayerData.Instance.avatarData.roleIndex == 1)
        {
            gunM.transform.localScale = new Vector3(0.43f, 0.43f, 0.43f);
        }
        else
        {
            gunM.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
        }

          // Every child is moved to the NGUI layer, because a layer set on the root alone does not
          // carry to its children.
          Transform[] trans = gunM.GetComponentsInChildren<Transform>();
        foreach (Transform tran in trans)
        {
            tran.gameObject.layer = LayerMask.NameToLayer("NGUI");
        }
        gunM.layer = LayerMask.NameToLayer("NGUI");
        gunM.GetComponent<Animation>()["Run"].speed = 0.8f;
        gunM.GetComponent<Animation>().Play("Run");
        role1 = gunM;
    }

    void  OnHide()
    {
       
        role1.GetComponent<Animation>()["Run"].speed = 1f;
        base.OnHide();
		Destroy(role1);
    }
    
    void FixedUpdate()
    {
        Vector3 p = rolePos1.transform.position;
        Vector3 pr = role1.transform.position;
        // Moves at 0.3 units per second toward rolePos1 and stops exactly there without
        // overshooting.
        pr = Vector3.MoveTowards(pr, p, Time.deltaTime * 0.3f);//角色移动位置
        role1.transform.position = pr;

        if (CurPlayerData.Instance.avatarData.roleIndex == 1)
        {
            float finalScale = 0.73f;
            float tempScale = role1.transform.localScale.x;

            Vector3 tempPres = role1.transform.localScale;
            tempScale = tempPres.x;

            // The lerp takes a small fraction each step, so the scale creeps toward 0.73: from
            // 0.43 with a 0.02 s step it gains about 0.0006 per step.
            tempScale = Mathf.Lerp(tempScale, finalScale, Time.deltaTime * 0.1f);
            role1.transform.localScale = new Vector3(tempScale, tempScale, tempScale);
        }
        else
        {
            float finalScale1 = 1f;
            float tempScale1 = role1.transform.localScale.x;

            // A factor of deltaTime times 10, for example 0.2 at a 0.02 s step, closes a fifth of
            // the gap to 1 on each step, so this scale settles quickly.
            tempScale1 = Mathf.Lerp(tempScale1, finalScale1, Time.deltaTime * 10f);
            role1.transform.localScale = new Vector3(tempScale1, tempScale1, tempScale1);
        }
    }
}
