/*
 * Keeps a more-games button only in builds for two payment SDKs, and sends its click to the call
 * that matches the SDK.
 */
using UnityEngine;

public class MoreGames:MonoBehaviour
{
    private void Awake()
    {
        PaySDK sdk = CompileConfig.Instance.iapSDK;
        bool show = sdk == PaySDK.YDJD || sdk == PaySDK.Telcom_Blend;
        gameObject.SetActive(show);
		if(!show)
			Destroy(gameObject);
    }
	public void moreGames(){
		if(CompileConfig.Instance.iapSDK==PaySDK.Telcom_Blend){
			// The using block disposes the Java class reference after the static call.
			using(AndroidJavaClass jbilling = new AndroidJavaClass("com.plugin.telcom.MoreGame")){
				jbilling.CallStatic("More");
			}
		}else if(CompileConfig.Instance.iapSDK==PaySDK.YDJD){
			CmBillingAndroid.Instance.ShowMoreGames();
		}
	}
}
