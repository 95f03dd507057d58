using UnityEngine;

///<summary>
///Though we strongly pursue singleton in our project
///in some cases when we initila too much singleton prefabs
///there would be some situation where scripts is mounted when
///getting instance, but this should be avoid in the future
///
///For many Singleton, we have an auto generate function that initiate a Gameobjecet
/// named by InstaceName, cause a null pointer exception is throw By Unity, every singleton
/// should be defined manually
/// 
///</summary>
///<summary>
///Awake的时候进行初始化，OnDestroy的时候需要清空其instance引用
///Get直接使用instance获取实例。
///</summary>
public class Singleton<T> : MonoBehaviour where T : Singleton<T>
{


    ///<summary>
    ///仅在此处对s_Instance进行读取，其他位置不进行读取，而是直接使用instance 属性
    ///</summary>
    protected void Awake()
    {

        // Unity's overloaded null check treats a destroyed object as null; only the first instance
        // to wake claims the slot and runs Init.
        if (!s_Instance)
        {
            s_Instance = this as T;
            s_Instance.Init();
        }
    }
    protected virtual void Init()
    {

    }
    //销毁的时候需要将这个静态的变量置为空
    protected void OnDestroy()
    {
        s_Instance = null;
    }

    static T s_Instance = null;
    ///<summary>
    ///用于生成InstanceName,如果找不到相应的组件的时候用于自动会聚函数的初始化，但一般来说这个函数不应该被使用来获取该组件
    ///InstanceName是为了特别的区分该单利模式创建的那些对象。
    ///</summary>
    private static readonly string InstanceName = "Singleton_" + typeof(T).ToString();

    /// <summary>
    /// 如果instancei为空，首先尝试在场景中寻找该instance，如果没有找到就动态创建一个。
    /// </summary>
    public static T instance
    {
        get
        {
            if (!s_Instance)
            {
                s_Instance = FindObjectOfType<T>();
                //创建一个名字由自己控制的游戏对象
                if (!s_Instance)
                {
                    // Adding the component runs its Awake at once, setting s_Instance and calling
                    // Init before GetComponent returns. For T = GameMgr the object is named
                    // "Singleton_GameMgr".
                    s_Instance = new GameObject(InstanceName, typeof(T)).GetComponent<T>();
                }
            }
            return s_Instance;
        }
    }
}
