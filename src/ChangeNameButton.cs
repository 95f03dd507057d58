/*
 * A button shown only while the user has not yet changed the name; it opens the rename dialog and
 * hides itself when a rename event reports true.
 */
using UnityEngine;

public class ChangeNameButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
        gameObject.SetActive(UserInfo.TimesOfChangingName < 1);
	}

    void ChangeNameResult(Events.IEvent e)
    {
        // A false result leaves the button visible.
        if (e.getBool() == true) { 
            gameObject.SetActive(false);
        }
    }

    void OnEnable() {
        GlobalDispatcher.registEvent("Event_ChangeNameSucceeded", ChangeNameResult);
    }

    void OnDisable()
    {
        GlobalDispatcher.removeEvent("Event_ChangeNameSucceeded", ChangeNameResult);
    }

    public void handleOnChangeNameButton()
    {
        UIDlgMount.ShowDlg(UIDlgId.ChangeAvatarName, null);
    }
}
