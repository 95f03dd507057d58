/*
 * Tints and positions a mask material. Every frame Update pushes showColor to the shader's
 * "_SnowColor". When a target transform, camera and light list are all set and the renderer is
 * enabled, it also sends the target's normalized screen position as "_TargetX"/"_TargetY". Stage
 * start and end events from StageManager show or hide the renderer and refresh the target and
 * camera. StartDusk only animates showColor, which Update then applies.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AvatarMask : MonoBehaviour {
    public static AvatarMask Instance;

	/// <summary>
	/// Preset tints whose alpha sets mask strength: day is fully transparent white, dusk is 40%
	/// black and night is opaque black.
	/// </summary>
	public class MaskColor
	{
        public static Color DayColor
        {
            get
            {
                return new Color(1f, 1f, 1f, 0f);
            }
        }

        public static Color DuskColor
        {
            get
            {
                return new Color(0f, 0f, 0f, 0.4f);
            }
        }

        public static Color NightColor
        {
            get
            {
                return new Color(0f, 0f, 0f, 1f);
            }
        }
    }
    

    Transform avatarTransform;
    MeshRenderer render;
    Material material;
    Camera avatarCamera;

    List<Transform> listLight;
    Color showColor = MaskColor.DayColor;

	// Use this for initialization
	void Start () {
        // Only the first instance claims the singleton; later ones keep running but never
        // overwrite it.
        if (Instance == null)
        {
            Instance = this;
        }
        render = GetComponent<MeshRenderer>();
        material = render.material;
        if (CameraFollowCar.Instance)
        {
            avatarCamera = CameraFollowCar.Instance.GetComponent<Camera>();
        }
        // Start needs StageManager.Instance to exist; OnDestroy removes these handlers.
        StageManager.Instance.onStageStart += onStageStart;
        StageManager.Instance.onStageEnd += onStageEnd;

        showColor = MaskColor.DayColor;
    }
	
	// Update is called once per frame
	void Update () {
        // The color is set before the guard, so a dusk fade still reaches the material while
        // hidden or without a target.
        material.SetColor("_SnowColor", showColor);

        if (avatarTransform == null || render.enabled == false || avatarCamera == null || listLight == null)
            return;

        int i;
        for (i = 0; i < listLight.Count; i ++)
        {
        }

        var screenPoint = avatarCamera.WorldToScreenPoint(avatarTransform.position);
        // For example, screen x 960 on a 1920-wide screen gives 0.5; only the upper end is
        // clamped, so negative values pass through.
        float x = Mathf.Min(screenPoint.x/Screen.width, 1);
        float y = Mathf.Min(screenPoint.y/Screen.height, 1);
        material.SetFloat("_TargetX", x);
        material.SetFloat("_TargetY", y);

    }

    List<Transform> RemoveListNullObject(List<Transform> listTrans)
    {
        List<Transform> listResult = null;
        for (int i = 0; i < listTrans.Count; i ++)
        {
            // Removes the first null or inactive entry in place, then recurses to scan again from
            // the start.
            if(listTrans[i] == null || (listTrans[i].gameObject.activeSelf == false))
            {
                listTrans.RemoveAt(i);
                listResult = RemoveListNullObject(listTrans);
                break;
            }
        }
        return listResult;
    }

    void Show()
    {
        render.enabled = true;
    }

    void Hide()
    {
        render.enabled = false;
    }

    void onStageStart(int stageIndex)
    {
        Show();
        if (SimDriving.Instance != null)
        {
            avatarTransform = SimDriving.Instance.transform;
        }           
        if (CameraFollowCar.Instance)
        {
            avatarCamera = CameraFollowCar.Instance.GetComponent<Camera>();
        }
    }

    public void StartDusk()
    {
        StartCoroutine((TransitionColor(MaskColor.DuskColor, 5f)));
    }

    IEnumerator TransitionColor(Color targetColor,float delta)
    {
        // The fade starts one frame later. Because Lerp clamps t, the last step lands exactly on
        // targetColor.
        yield return null;

        Color tmpColor = showColor;      
        var curTime = 0f;
        while (curTime < delta)
        {
            curTime += Time.deltaTime;
            showColor = Color.Lerp(tmpColor, targetColor, curTime / delta);
            yield return null;
        }
    }

    void onStageEnd(int stageIndex, bool success)
    {
        Hide();
    }

    private void OnDestroy()
    {
        // Unsubscribing is skipped when no StageManager instance remains.
        if (StageManager.Instance == null)
            return;
        StageManager.Instance.onStageStart -= onStageStart;
        StageManager.Instance.onStageEnd -= onStageEnd;

    }

   
}
