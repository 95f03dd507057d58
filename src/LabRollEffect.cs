/*
 * Counts a UILabel up to a target number with a tween lasting duration seconds, set up from the
 * inspector. If a sound is set, it plays either through an AudioSource the caller passes in or,
 * when none is given, through SoundMgr.
 */
using UnityEngine;
using System;
[Serializable]
public class LabRollEffect
{
    #region member value
    [SerializeField]
    private UILabel lab;

    [SerializeField]
    private AudioClip sound;

    [SerializeField]
    private float _delay;
    public float delay { get { return _delay; } }

    [SerializeField]
    private float _duration = 0.5f;
    public float duration { get { return _duration; } }
    #endregion

    #region property

    public UILabel label { get { return lab; } }

    #endregion

    #region member function

    public void BeginRoll(int toNumber, AudioSource source = null)
    {
        // The number tween starts before any sound check, so the label rolls even when no clip is
        // assigned.
        TweenLabNum tween = TweenLabNum.Begin(lab.gameObject, duration, toNumber);
        if (sound)
        {
            if (source)
            {
                source.enabled = true;
                source.PlayOneShot(sound);
                // The passed source stays enabled only until the roll tween finishes.
                tween.SetOnFinished(() =>
                {
                    source.enabled = false;
                });
            }
            else
            {
                SoundMgr.Instance.playEffect(sound, 1f);
            }
        }
    }

    #endregion
}
