/*
 * When enabled, shows a localized text label for the Telcom_Blend payment operator, or otherwise
 * the normal label with a version string of "v" plus the bundle version.
 */
using UnityEngine;

public class AboutDlg : MonoBehaviour
{
    [SerializeField]
    private UILabel label_DX;

    [SerializeField]
    private UILabel label_Normal;

    [SerializeField]
    private UILabel version;

    void Start()
    {


    }

    void OnEnable()
    {
        // Both labels are hidden first so only the chosen branch shows one.
        label_DX.gameObject.SetActive(false);
        label_Normal.gameObject.SetActive(false);
        PaySDK payOperator = PayUtil.Instance.GetValidOperator();
        if (payOperator == PaySDK.Telcom_Blend)
        {
            label_DX.gameObject.SetActive(true);
            label_DX.text = Localization.Get("About_Label_DX");
        }
        else
        {
            label_Normal.gameObject.SetActive(true);
            version.text = "v" + AndroidUtil.Instance.getBundleVersion();
        }


    }
}
