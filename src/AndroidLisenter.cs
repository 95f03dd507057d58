using UnityEngine;

public class AndroidLisenter : MonoBehaviour 
{
     /// <summary>
     /// The QQ argument is unused; the callback goes to the window only if one exists.
     /// </summary>
     public void QQLoginSuccess(string QQ)
    {
        if (CopyrightWindow.Instance != null)
        {
            CopyrightWindow.Instance.QQLoginCallBack();
        }
    }
}
