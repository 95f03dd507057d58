/*
 * Pushes settings onto AI rivals that enter this trigger volume. Each setting comes from the
 * inspector: lane-change direction, an optional jump, speed and the car flag. Nothing happens
 * unless the collider is tagged "AI" and Global's fightAgainst flag is on.
 */
using UnityEngine;

/// <summary>
/// AI 触发器
/// </summary>
public class AITrigger : MonoBehaviour {

    [Header("触发左右转向")]
    [SerializeField]
    AvatarAI.AITurnMode turnMode;
    [Header("触发跳起")]
    [SerializeField]
    AvatarAI.AIUpDownMode upDownMode;
    [SerializeField]
    [Header("速度变化")]
    float speed = 20;
    [SerializeField]
    [Header("有车 无车 转换")]
    bool haveCar = true;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "AI")
        {
            if (Global.Instance.fightAgainst)
            {
                other.GetComponent<AvatarAI>().aiTurnMode = turnMode;
                // Jump is called only when this trigger is set to JumpUp, and Jump does nothing if
                // the AI is already rising.
                if (upDownMode == AvatarAI.AIUpDownMode.JumpUp)
                {
                    other.GetComponent<AvatarAI>().Jump();
                }
                other.GetComponent<AvatarAI>().curSpeed = speed;
                // The haveCar setter also shows or hides the car model and picks the matching run
                // clip name.
                other.GetComponent<AvatarAI>().haveCar = haveCar;                
            }
        }
    }
}
