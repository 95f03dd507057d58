/*
 * When a collider on the DRIVER layer enters the trigger, cross-fades the assigned animation to
 * "Take 001" and asks BlackBoardEraser to show its smoke.
 */
using UnityEngine;

public class BlackBoardEraserTrigger : MonoBehaviour
{

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.layer == Layer.DRIVER)
        {
            ani.CrossFade("Take 001");
            BlackBoardEraser.Show();
        }
    }

    void Start()
    {
    }
    void Update()
    {
    }
    [SerializeField]
    private Animation ani;
}
