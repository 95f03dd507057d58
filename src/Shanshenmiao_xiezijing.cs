/*
 * On OnAttack, plays the stone sound and hides shitou while showing shitou1. Two seconds later,
 * the OnHide coroutine cross-fades this object's Animation to its Idle clip.
 */
using UnityEngine;
using System.Collections;


/// <summary>
/// 石道场使用石头用到的控制脚本，控制炮弹往返
/// </summary>
public class Shanshenmiao_xiezijing : MonoBehaviour
{


    public GameObject shitou;
    public GameObject shitou1;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


    public void OnAttack()
    {

        SoundMgr.Instance.playEffect(EffectMusic.Stone, 0.1f);
        shitou.gameObject.SetActive(false);
        shitou1.gameObject.SetActive(true);
        StartCoroutine("OnHide");

    }

    IEnumerator OnHide()
    {

        yield return new WaitForSeconds(2f);

        gameObject.GetComponent<Animation>().CrossFade("Idle");
    }
}
