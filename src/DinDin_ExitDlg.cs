/*
 * Confirmation dialog that reads an optional callback from its UINewDlg parameter when enabled,
 * and pauses the game when that parameter is present. OK and cancel both destroy the dialog and
 * resume the game. Only OK then invokes the callback.
 */
using System;
using UnityEngine;

public class DinDin_ExitDlg : MonoBehaviour
{
    private System.Action cb;
    private UINewDlg dlg;

    void Awake()
    {
        dlg = GetComponent<UINewDlg>();
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
    private void setParam(System.Action param = null)
    {
        cb = param;
    }
    void OnEnable()
    {
        // Without a parameter, cb stays as it was and the game is not paused, though Hide still
        // calls Resume.
        if (dlg.mParam != null)
        {
            System.Action a = dlg.mParam.GetDel();

            setParam(a);
            Global.Instance.Pause();
        }
    }
    void Hide()
    {
        GameObject.Destroy(gameObject);
        Global.Instance.Resume();
    }
    public void handleOnOk()
    {
        // Hide runs first, so the dialog is already marked for destruction and the game resumed
        // when the callback runs.
        Hide();
        if (cb != null) cb.Invoke();
    }
    public void handleOnCancle()
    {
        Hide();
    }
}
