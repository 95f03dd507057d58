/*
 * Spawns a copy of the effect prefab as a child of EffectTransform at its local origin, and does
 * nothing when no prefab is assigned.
 */
using UnityEngine;

[System.Serializable]
public class EffectAndTrans
{
    public GameObject EffectObj;
    public Transform EffectTransform;
    public EffectAndTrans()
    {

    }

    public void CreateNewEffect()
    {
        if (!this.EffectObj)
        {
            return;
        }
        GameObject newEffect = Object.Instantiate(this.EffectObj) as GameObject;
        newEffect.transform.parent = this.EffectTransform;
        newEffect.transform.localPosition = Vector3.zero;
    }
}
