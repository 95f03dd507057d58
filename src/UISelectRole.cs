/*
 * Rotates the player's avatar and a roulette object together by dragging, and switches role left
 * or right only in the prepare window's cloth-unlock state. A press snapshots both objects'
 * angles; each drag sets their yaw from that snapshot, so rotation never accumulates across drag
 * events.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISelectRole : MonoBehaviour
{

    [SerializeField]
    UIEventListener listener;
    bool availableDrag = false;

    Hlw3_NewPrepareWindow.state state;

    GameObject curAvator;
    Vector3 curAngle;

    GameObject roulette;
    Vector3 roulette_curAngle;

    void Awake()
    {

    }

    private void handleOnLeft()
    {
        state = Hlw3_NewPrepareWindow.curState;

        if (state == Hlw3_NewPrepareWindow.state.UNLOCK_CLOTH)
        {
            SwitchRoleSystem.Instance.SwitchToLeft();
        }
    }

    private void handleOnRight()
    {
        state = Hlw3_NewPrepareWindow.curState;

        if (state == Hlw3_NewPrepareWindow.state.UNLOCK_CLOTH)
        {
            SwitchRoleSystem.Instance.SwitchToRight();
        }
    }

    private void handleOnDrag(GameObject go, Vector2 drag)
    {

        // Releasing clears the flag, so drags without a held press are ignored.
        if (!availableDrag)
            return;
        Vector2 a = UICamera.currentTouch.totalDelta;
        Debug.Log("delta = " + a.ToString());
        // Total delta is measured from the press, e.g. x = 40 turns yaw 20 degrees below its
        // pressed value.
        curAvator.transform.localEulerAngles = new Vector3(curAngle.x, curAngle.y - a.x * 0.5f, curAngle.z);



        roulette.transform.localEulerAngles = new Vector3(roulette_curAngle.x, roulette_curAngle.y - a.x * 0.5f, roulette_curAngle.z);
    }

    public void handleOnPress(GameObject go, bool press)
    {
        availableDrag = press;
        curAvator = CurPlayerData.Instance.avatar.gameObject;
        curAngle = curAvator.transform.localEulerAngles;

        // Found once by path, then cached for later presses.
        if (roulette == null)
        {
            roulette = HomeMgr.Instance.curGo.house.transform.FindChild("Show_00/Roulette").gameObject;

        }
        roulette_curAngle = roulette.transform.localEulerAngles;
    }
}
