using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A button that draws attention after a pause: once nobody has touched the screen for gap seconds,
/// its tip object shows; any input hides every tip and starts the count again. SceneControl feeds
/// the input state each frame through OnUpdate.
/// </summary>
public class UIGapTipBtn : MonoBehaviour
{
    static readonly List<UIGapTipBtn> actives = new List<UIGapTipBtn>();
    static float idleTime = 0f;

    public GameObject tip;
    public float gap = 5f;

    public static void OnUpdate(bool anyInput)
    {
        if (anyInput)
        {
            idleTime = 0f;
        }
        else
        {
            idleTime += Time.deltaTime;
        }
        for (int i = 0; i < actives.Count; i++)
        {
            actives[i].Refresh();
        }
    }

    void OnEnable()
    {
        actives.Add(this);
        Refresh();
    }

    void OnDisable()
    {
        actives.Remove(this);
    }

    void Refresh()
    {
        if (!tip) return;
        bool show = idleTime >= gap;
        if (tip.activeSelf != show)
        {
            tip.SetActive(show);
        }
    }
}
