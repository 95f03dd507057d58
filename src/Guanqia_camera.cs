/*
 * Copies the background-sound setting onto each listed AudioSource at Start and on every later
 * enable. isStart skips the first OnEnable, which runs before Start.
 */
using UnityEngine;

public class Guanqia_camera : MonoBehaviour {
    bool isStart = false;
    [SerializeField]
    AudioSource[] audioSourceS;

    void Start() {
        isStart = true;
        OnEnable();
    }

    void OnEnable() {
        if(isStart) {
            foreach(AudioSource item in audioSourceS) {
                item.enabled = GameSetting.Instance.isBackOn;
            }
        }
    }
}
