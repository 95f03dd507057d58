/*
 * Opens the mission window, passing the serialized tag cast to int.
 */
using UnityEngine;

public class MissionIgniteBtn : MonoBehaviour
{
    [SerializeField]
    MissionTag tag;

    public void handleOnClick()
    {
        UIWindowMount.ChangeWindow(UIWindowId.Mission, Params.Factory.Create((int)tag));
    }
}
