/*
 * Exposes the first RankIcon to wake through the static Instance, which any destroyed RankIcon
 * clears, and calls IconResetPos once from Start; the two public lists hold right and left icon
 * objects.
 */
using UnityEngine;
using System.Collections.Generic;

public class RankIcon : MonoBehaviour
{
    public List<GameObject> listIconRight;
    public List<GameObject> listIconLeft;
    public static RankIcon Instance;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }

    void Start()
    {
        IconResetPos();
    }

    void Update()
    {
    }

    void OnDestroy()
    {
        Instance = null;
    }

    /// <summary>
    /// ÊéíË°åÊ¶úÂõæÊ†áÂà∑Êñ∞ÂßøÊÄÅ
    /// </summary>
    public void IconResetPos()
    {
    }
}
