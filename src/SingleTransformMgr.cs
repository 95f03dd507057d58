/*
 * Keeps a lazily created singleton that maps each SingleTransformEnum key to one Transform, so
 * other code can find a scene object by key. Objects call Regist on waking and Remove when
 * destroyed. Purge drops the instance, so the next Instance read builds a new, empty map.
 */
using UnityEngine;
using System.Collections.Generic;

public class SingleTransformMgr:IPurge
{

    private static SingleTransformMgr s_instance ;
    /// <summary>
    /// 只会被创建一次
    /// </summary>
    private SingleTransformMgr()
    {
        PurgeMgr.Regist(this);
    }
    public static SingleTransformMgr Instance
    {
        get
        {
            if (s_instance==null)
            {
                s_instance = new SingleTransformMgr();
            }

            return s_instance ;
        }

    }

    private Dictionary<SingleTransformEnum, Transform> dict = new Dictionary<SingleTransformEnum, Transform>();
    public void Regist(SingleTransformEnum ins,Transform t)
    {
        // Dictionary.Add throws if the key is already present, so a second object using the same
        // key fails here.
        dict.Add(ins,t);
    }

    public void Remove(SingleTransformEnum ins)
    {
        if (dict.ContainsKey(ins))
        {
            dict.Remove(ins);
        }
    }

    public void Purge()
    {
        s_instance = null ;
    }

    public Transform GetTransform(SingleTransformEnum ins)
    {
        Transform t = null;
        if(dict.TryGetValue(ins,out t))
        {
            return t ;
        }
        else
        {
            return null ;
        }
    }

    public void PrePurge()
    {
        
    }
}
