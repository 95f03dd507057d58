/*
 * Adds its own Transform to SingleTransformMgr under the key set in the Inspector on Awake, and
 * removes it on destroy, so lookups by that key find only this live object.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 要得到相应transform的时候，字典查询一下。(如果确定该管理器里面一定有值的话，直接用instance.transform)
/// *注意transform如果不是instance.transform，调用shan方法的时候记得用try进行容错处理
/// </summary>
public class Single_Transform : MonoBehaviour
{
    [SerializeField]
    private SingleTransformEnum instance;
    private SingleTransformMgr mgr;
    private void Awake()
    {
        mgr = SingleTransformMgr.Instance;
        mgr.Regist(instance,transform);
    }

    private void OnDestroy()
    {
        if (mgr != null)
        {
            mgr.Remove(instance);
            mgr = null;
        }
    }
}
