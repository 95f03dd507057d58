/*
 * Handles the exit-game request. It first signals GameNode.ExitGame, then asks the Android PayUtil
 * instance whether exitGameUseChannel returns 1. On 1 the app quits at once. Otherwise it shows
 * the DinDin exit dialog with the quit action as its parameter.
 */
using UnityEngine;

public class ExitGame : MonoBehaviour {
    static System.Action yi;

	public void handleOnExitGame()
	{
		Debug.LogError ("handleOnExitGame()");
		showExitDlg();
	}

	private void showExitDlg()
	{
		GameNodeMessage.Instance.Execute (GameNode.ExitGame);
		bool bExitThisDlg = false;
		using (AndroidJavaClass jc = new AndroidJavaClass("com.util.PayUtil"))
		using (AndroidJavaObject jo = jc.CallStatic<AndroidJavaObject>("Instance"))
		{
			if (jo.Call<int>("exitGameUseChannel") == 1)
			{
				bExitThisDlg = true;
			}
		}
		if (bExitThisDlg)
		{
			Global.Instance.ExecuteOnApplicationQuit();
		}else{
			// The dialog gets the quit action as its parameter delegate rather than quitting here.
			Params.Param prams = Params.Factory.Create(() =>
			{
				Global.Instance.ExecuteOnApplicationQuit();
			});
            UIDlgMount.ShowDlg(UIDlgId.DinDin_ExitGame, prams);
		}
	}
}
