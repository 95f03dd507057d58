/*
 * Shows a boss's remaining health as a row of sprites, one sprite per point, by toggling each
 * sprite's game object. The Instance property looks the component up in the scene if it has not
 * been set, and Awake overwrites it with the newest instance. Start and OnReset show every sprite,
 * and OnDisable hides them all.
 */
using UnityEngine;
using System.Collections.Generic;


public class UIBossHpPrefab : MonoBehaviour
{
    [SerializeField]
    private List<UISprite> HpList;
    private static UIBossHpPrefab _instance;

    public static UIBossHpPrefab Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<UIBossHpPrefab>();
            }
            return _instance;
        }
    }

    void Awake()
    {
        _instance = this;
    }
    // Use this for initialization
	void Start () {
        foreach (var item in HpList) {
            item.gameObject.SetActive(true);
        }
	}

    public void OnReset()
    {
        foreach (var item in HpList)
        {
            item.gameObject.SetActive(true);
        }
    }
	// Update is called once per frame
	void Update ()
    {
	
	}

    /// <summary>
    /// Clamps leftHp to 0..HpList.Count, then shows the first leftHp sprites and hides the rest;
    /// e.g. 7 with five sprites shows all five, and -2 hides every sprite.
    /// </summary>
    public void OnUpdateHp(int leftHp)
    {
        if (leftHp > HpList.Count)
        {
            leftHp = HpList.Count;
        }
        if (leftHp < 0)
        {
            leftHp = 0;
        }
        for (int i = 0; i < leftHp; i++)
        {
            HpList[i].gameObject.SetActive(true);
        }
        for (int i = leftHp; i < HpList.Count; i++)
        {
            HpList[i].gameObject.SetActive(false);
        }

    }

    void OnDisable() {
        foreach (var item in HpList)
        {
            item.gameObject.SetActive(false);
        }
    }
}
