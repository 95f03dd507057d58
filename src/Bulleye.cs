using UnityEngine;

public class Bulleye : MonoBehaviour
{
    public KickBall kickballGo;

    public GameObject bossTrainPrefab;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Does nothing when no kick ball is assigned.
    /// </summary>
    public void OnButtonClick()
    {
        if (kickballGo)
        {
            kickballGo.IgniteKicking();
        }
    }

    /// <summary>
    /// bossTrainPrefab must be assigned, since there is no null check.
    /// </summary>
    public void OnShowBosstrain()
    {
        bossTrainPrefab.SetActive(true);
    }
}
