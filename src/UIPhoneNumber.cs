/*
 * Phone-number entry panel. On show it raises its panel above the others. On submit it checks the
 * input format, then either shows a confirmation tip and hides itself or shows an error tip.
 */
using UnityEngine;
using System;

public class UIPhoneNumber : UIDisplayBase
{
    [SerializeField]
    UIInput input;

    protected override void OnShow()
    {
        try
        {
            UIPanel p = GetComponent<UIPanel>();
            // Takes a depth above the next unused one so it draws over panels already shown.
            p.depth = UIPanel.nextUnusedDepth + 1;
        }
        catch (Exception e)
        {
            Debugger.LogError(e.Message);
            // Without a UIPanel the depth cannot be set, so the object is destroyed.
            Destroy(gameObject);
        }
    }

    public void handleOnPhoneNum()
    {
        try
        {
            string phone = input.value;
            if (PhoneNumberCheck.Check(phone))
            {
                UITipMount.ShowTextTip(Localization.Get("SubmitPhoneFormat"));
                gameObject.SetActive(false);
            }
            else
            {
                UITipMount.ShowTextTip(Localization.Get("WrongPhoneFormat"));
            }
        }
        catch (Exception e)
        {
            Debugger.LogError(e.Message);
        }
    }
}
