/*
 * Drives a time-varying world bend for shaders and lets the user look around with mouse drag and
 * WASD. Awake pushes the initial global `_CurveDirection` and `_EffectDistance` values. Every
 * Update then advances a looping timer so the curve's x component holds, ramps to its negative,
 * holds, and ramps back. Only x changes; y and z stay as set at start. The cached mouse position
 * turns absolute cursor positions into per-frame drag deltas.
 */
using UnityEngine;
using System;

public class CurveTest : MonoBehaviour {

    private Vector3 m_v3MousePosition;
    public float MouseSpeed = 0.3f;
    public float MoveSpeed = 1.0f;

	//x负:下陷
	//x正：上升
	//y负：往+z偏移
	//y正，往-z偏移
	public Vector3 CurveDirection = new Vector3(-1, 0, 0);
	//点A1到点A2的距离F进行考虑，当F相对边界太小时，会只在左侧的一侧边缘下陷。
    public float CurveEffectDistace = 5;
    //持续下陷的时间
    public float CurveMaintainSeconds = 60;
    //变化过程的时间
    public float CurveChangingSeconds = 10;
    private bool bIsMaintainCurveAmount = true;
    /// <summary>
    /// Not saved with the scene; its value is rebuilt in Awake from CurveDirection.
    /// </summary>
    [NonSerialized]
    public Vector4 CurrentCurve = Vector4.zero;
    private float AbsCurveAmountX;
    private float fShaderCurveTimer = 0;
    private float fXCurveAmount = 0;
    private float CurvePeriodTime = 0;

    // Use this for initialization
    void Awake() {
        InitShaderCurveEffect();
    }

	void Start () {
        m_v3MousePosition = Input.mousePosition;

	}

    void InitShaderCurveEffect() {
        // One cycle is two holds plus two ramps, e.g. 60 and 10 give 140 seconds.
        CurvePeriodTime = 2 * (CurveMaintainSeconds + CurveChangingSeconds);
        AbsCurveAmountX = CurveDirection.x;
        CurrentCurve.Set(AbsCurveAmountX, CurveDirection.y, CurveDirection.z, 0);
        Shader.SetGlobalVector("_CurveDirection", CurrentCurve);
        // Values below 1 are raised to 1 before reaching the shader.
        if (CurveEffectDistace < 1) {
            CurveEffectDistace = 1;
        }
        Shader.SetGlobalFloat("_EffectDistance", CurveEffectDistace);
    }

    void UpdateShaderCurveEffect() {
        fShaderCurveTimer += Time.deltaTime;
        // Subtracting rather than zeroing keeps the overshoot so the cycle does not drift.
        if (fShaderCurveTimer > CurvePeriodTime) {
            fShaderCurveTimer -= CurvePeriodTime;
        }
        // With x = -1, hold 60 and ramp 10, at 65 seconds the first ramp gives -1*2*(0.5-0.5) = 0,
        // halfway from -1 to 1.
        if (fShaderCurveTimer <= CurveMaintainSeconds) {
            fXCurveAmount = AbsCurveAmountX;
        }
        else if (fShaderCurveTimer <= CurveMaintainSeconds + CurveChangingSeconds) {
            //(curveheight_max, -curveheight_max)
            fXCurveAmount = AbsCurveAmountX * 2 * (0.5f - (fShaderCurveTimer - CurveMaintainSeconds) / CurveChangingSeconds);
        }
        else if (fShaderCurveTimer <= CurveMaintainSeconds * 2 + CurveChangingSeconds) {
            fXCurveAmount = -AbsCurveAmountX;
        }
        else {
            // The second ramp runs from -x back to x, so the cycle ends where it began.
            fXCurveAmount = -AbsCurveAmountX * 2 * (0.5f - (fShaderCurveTimer - (CurveMaintainSeconds * 2 + CurveChangingSeconds)) / CurveChangingSeconds);
        }

        CurrentCurve.x = fXCurveAmount;
        Shader.SetGlobalVector("_CurveDirection", CurrentCurve);

    }
	
	// Update is called once per frame
	void Update () {
        UpdateShaderCurveEffect();
        // The press frame is skipped because the cached position there predates the click and
        // would cause a jump.
        if (Input.GetMouseButton(0) && !Input.GetMouseButtonDown(0)) {
            transform.Rotate(-(Input.mousePosition.y - m_v3MousePosition.y) * MouseSpeed, 0, 0);
            transform.RotateAround(transform.position, Vector3.up, (Input.mousePosition.x - m_v3MousePosition.x) * MouseSpeed);
        }
        m_v3MousePosition = Input.mousePosition;

        if (Input.GetKey(KeyCode.W)) {
            // Movement follows world axes, not the camera's facing.
            camera.transform.position += Vector3.forward * MoveSpeed * Time.deltaTime;
        }
        if (Input.GetKey(KeyCode.S)) {
            camera.transform.position -= Vector3.forward * MoveSpeed * Time.deltaTime;
        }
        if (Input.GetKey(KeyCode.A)) {
            camera.transform.position -= Vector3.right * MoveSpeed * Time.deltaTime;
        }
        if (Input.GetKey(KeyCode.D)) {
            camera.transform.position += Vector3.right * MoveSpeed * Time.deltaTime;
        }
	}
}
