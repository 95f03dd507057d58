/*
 * Plays a pop-in effect on a target transform. BeginBeat starts position, scale and alpha tweens
 * together, and all three use the same duration. Each Vector4 holds a start pair in x,y and an end
 * pair in z,w. The sound plays only when the position tween finishes.
 */
using System;
using UnityEngine;

[Serializable]
public class UIBeatEffect
{
    [SerializeField]
    private Transform _target;
    public Transform target { get { return _target; } }

    [SerializeField]
    private float _delay;
    public float delay { get { return _delay; } }

    [SerializeField]
    private float _duration;
    public float duration { get { return _duration; } }

    [SerializeField]
    private AudioClip sound;

    [SerializeField]
    private Vector4 scale;

    [SerializeField]
    private Vector4 posOffset;

    public void BeginBeat()
    {
        _TweenPos();
        _TweenScale();
        _TweenAlpha();
    }

    private void _TweenPos()
    {
        Vector3 oPos = target.localPosition;
        // Offsets are relative to the current local position. For example, posOffset (0,-20,0,0)
        // starts the target 20 units lower and moves it back to where it was.
        target.localPosition = new Vector3(posOffset.x, posOffset.y, 0) + oPos;
        target.gameObject.SetActive(true);
        TweenPosition ptween = TweenPosition.Begin(target.gameObject, duration, new Vector3(posOffset.z, posOffset.w, 0) + oPos);
        ptween.SetOnFinished(new EventDelegate(() =>
        {
            SoundMgr.Instance.playEffect(sound, 1f);
        }));
    }

    private void _TweenScale()
    {
        // Scale is absolute, not relative. For example, scale (0.5,0.5,1,1) grows the target from
        // half size to full size.
        target.localScale = new Vector3(scale.x, scale.y, 1);
        Vector3 s2 = new Vector3(scale.z, scale.w, 1);
        TweenScale stween = TweenScale.Begin(target.gameObject, duration, s2);
    }

    private void _TweenAlpha()
    {
        TweenAlpha atween = TweenAlpha.Begin(target.gameObject, duration, 1f);
        // Setting value and from after Begin makes the fade start fully transparent instead of at
        // the current alpha.
        atween.value = 0f;
        atween.from = 0f;
    }
}
