using UnityEngine;


/// <summary>
/// 闪电音效
/// </summary>
public class ShandianSound : MonoBehaviour
{
    public AudioClip ac;
    // Use this for initialization
    void Start()
    {
        // Plays once when the object starts.
        SoundMgr.Instance.PlayReplaceableOneTimeAudioClip(ac, false);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
