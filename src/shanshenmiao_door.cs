/*
 * Opens the temple doors by enabling two rotation tweens that Start disables. Awake stores this
 * component in the static Instance. Other code can then call Onopendoor on the scene's door once
 * Awake has run.
 */
using UnityEngine;

/// <summary>
/// 庙门开门动画控制
/// </summary>
public class shanshenmiao_door : MonoBehaviour
{


    public TweenRotation door;//动画
    public TweenRotation door1;//动画

    private static shanshenmiao_door _instance;
    public static shanshenmiao_door Instance
    {
        get
        {
            if (_instance == null)
            {

                _instance = new shanshenmiao_door();
            }
            return _instance;
        }
    }
    void Awake()
    {
        _instance = this;
    }
    void Start()
    {
        door.enabled = false;
        door1.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
    }
    public void Onopendoor()
    {
     
        door.enabled = true;
        door1.enabled = true;
    }
}
