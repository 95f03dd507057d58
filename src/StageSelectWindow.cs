/*
 * While enabled, replaces the running view with the stage map. It hides the follow camera, turns
 * fog off, flattens the scene curve and sets the stage-select flag. OnDisable reverses each of
 * these steps.
 */
using UnityEngine;

public class StageSelectWindow : MonoBehaviour
{
    void Awake()
    {

    }

    void OnEnable()
    {
        MapControl.Instance.IsShowMap(true);
        CameraFollowCar.CurrentCamera.gameObject.SetActive(false); 
        RenderSettings.fog = false;

        before_v = SceneGen.Instance.CurveDirection;
        SceneGen.Instance.CurveDirection = Vector3.zero;
        SceneGen.Instance.IsShowWin_StageSelect = true;
    }
    /// <summary>
    /// Holds the curve direction that was saved in OnEnable, so that OnDisable can restore it.
    /// </summary>
    Vector3 before_v;
    void OnDisable()
    {
        MapControl.Instance.IsShowMap(false);
        CameraFollowCar.CurrentCamera.gameObject.SetActive(true);
        RenderSettings.fog = true;
        SceneGen.Instance.CurveDirection = before_v;
        SceneGen.Instance.IsShowWin_StageSelect = false;
    }

	void Start () {
	
	}
	
	
	void Update () {
	
	}
}
