/*
 * Click handler that switches the UI to the PrePlay window.
 */
using UnityEngine;

public class UIRoleBtn : MonoBehaviour {

    void Start()
    {
    }
    void Update(){
    
    }
    /// <summary>
    /// 响应用户点击翅膀按钮的操作
    /// </summary>
    public void HandOnClick()
    {
        UIWindowMount.ChangeWindow(UIWindowId.PrePlay, null);
    }
}
