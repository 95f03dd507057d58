using UnityEngine;

public class Lotus : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
    /// <summary>
    /// Plays the "Open" clip only when a collider on the Layer.DRIVER layer enters the trigger;
    /// other layers are ignored.
    /// </summary>
    void OnTriggerEnter(Collider c)
    {
        if (c.gameObject.layer == Layer.DRIVER)
        {
            ani.Play("Open");
        }
    }
    [SerializeField]
    private Animation ani;

}
