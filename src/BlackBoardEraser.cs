/*
 * Spawns a copy of the serialized Smoke prefab under the most recently awakened eraser, at its
 * local origin with unit scale. The static Show works only after Awake has set the shared
 * instance.
 */
using UnityEngine;

public class BlackBoardEraser : MonoBehaviour
{
    void Awake()
    {
        _instance = this;
    }

    public static void Show()
    {
        // 生成烟波
        GameObject obj = Instantiate(_instance.Smoke) as GameObject;
        obj.transform.parent = _instance.transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
    [SerializeField]
    private GameObject Smoke;

    /// <summary>
    /// Shared by the static Show, and set by each Awake.
    /// </summary>
    private static BlackBoardEraser _instance;
}
