/*
 * Drives a character animator and two carried objects. Start freezes the animator at speed 0.
 * OnXiaoTouShow restarts it one second after it is started, playing "kai" while chaung is active
 * in the hierarchy and "tou2" otherwise. OnXiaoTou and OnXiaoTouJiangbei reparent chaung or
 * jiangbei under shou and hide it after 0.5 s or 1.2 s. Update sets the "trans" bool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Xiaotou : MonoBehaviour
{
    static Xiaotou _instance;
    [SerializeField]
    private GameObject ani;
    [SerializeField]
    private GameObject chaung;
    [SerializeField]
    private Transform shou;
    [SerializeField]
    private GameObject jiangbei;
    public static Xiaotou Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new Xiaotou();
            }
            return _instance;
        }
    }
    void Awake()
    {
        _instance = this;
    }
	// Use this for initialization
	void Start () 
    {
        ani.GetComponent<Animator>().speed = 0;

	}
	#region 自动切换avatar
    private float transTimer = 15.0f;
	// Update is called once per frame
	void Update () 
    {
        // transTimer counts down from 15 for the first pulse, then from 10. "trans" is true only
        // on the frame it reaches zero and false on all other frames.
        transTimer -= Time.deltaTime;
        if (transTimer <= 0)
        {
            ani.GetComponent<Animator>().SetBool("trans", true);
            transTimer = 10;
        }
        else
        {
            ani.GetComponent<Animator>().SetBool("trans", false);
        }
	}

	#endregion
    #region 小头动画调用事件
    public IEnumerator OnXiaoTouShow()
    {
        yield return new WaitForSeconds(1);
        if (chaung.activeInHierarchy)
        {
            ani.GetComponent<Animator>().speed = 1;
            ani.GetComponent<Animator>().Play("kai");
            // Update(0) applies the new state at once instead of on the next frame.
            ani.GetComponent<Animator>().Update(0);
        }
        else
        {
            ani.GetComponent<Animator>().speed = 1;
            ani.GetComponent<Animator>().Play("tou2");
            ani.GetComponent<Animator>().Update(0);
        }
    }

	public void OnXiaoTou(string s)
	{
        // Setting only the parent keeps chaung's world position. jiangbei, by contrast, is also
        // snapped to the hand's origin with zero rotation.
        chaung.transform.parent = shou.transform;
        StartCoroutine(OnChuang());
	}
    private IEnumerator OnChuang()
    {
        yield return new WaitForSeconds(0.5f);
        // The Unity object check skips hiding if chaung was destroyed during the wait.
        if (chaung)
        {
            chaung.gameObject.SetActive(false);
        }
        
    }
    public void OnXiaoTouJiangbei(string s)
    {
        jiangbei.transform.parent = shou.transform;
        jiangbei.transform.localPosition = Vector3.zero;
        jiangbei.transform.localRotation = Quaternion.Euler(Vector3.zero);
        StartCoroutine(OnJiangbei());
    }
    private IEnumerator OnJiangbei()
    {
        yield return new WaitForSeconds(1.2f);
        if (jiangbei)
        {
            jiangbei.gameObject.SetActive(false);
        }
        
    }

    #endregion
}
