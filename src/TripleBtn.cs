/*
 * Activates only the button object that matches the current state and skips unassigned ones. In
 * None, all three are deactivated.
 */
using UnityEngine;
using System;

[Serializable]
public class TripleBtn
{
    public enum State
    {
        None,
        Invalid,
        Valid,
        HasUsed
    }

    [SerializeField]
    GameObject InvalidBtn;
    [SerializeField]
    GameObject ValidBtn;
    [SerializeField]
    GameObject HasUsedBtn;

    State mState;

    public void SetState(State state)
    {
        // mState starts at None, so calling SetState(None) on a fresh instance changes nothing and
        // leaves the buttons as the scene set them.
        if (mState == state)
            return;

        mState = state;
        OnStateChange();
    }

    void OnStateChange()
    {
        if(InvalidBtn)
        {
            InvalidBtn.SetActive(mState == State.Invalid);
        }
        
        if(ValidBtn)
        {
            ValidBtn.SetActive(mState == State.Valid);
        }

        if(HasUsedBtn)
        {
            HasUsedBtn.SetActive(mState == State.HasUsed);
        }
    }
}
