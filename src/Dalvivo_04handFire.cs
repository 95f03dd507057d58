/*
 * Spawns the left and right hand fire prefabs at start and places them with
 * CommonFunctions.ResetTransform on the hand points of the player avatar's SimDriving component.
 * Both are destroyed in OnDisable, which also runs when Update destroys this object after the
 * prepare window closes.
 */
using UnityEngine;

public class Dalvivo_04handFire : MonoBehaviour {
    public GameObject handFireL;
    public GameObject handFireR;

    private GameObject leftHandFire;
    private GameObject rightHandFire;
    void Start()
    {
        InitHandFire();
    }

    void InitHandFire()
    {
        leftHandFire = Instantiate(handFireL, Vector3.zero, Quaternion.Euler(Vector3.zero)) as GameObject;
        Transform leftHandFireTran = leftHandFire.transform;

        

        // The avatar must carry SimDriving; otherwise GetComponent returns null and the
        // leftHandPos access throws.
        CommonFunctions.ResetTransform(leftHandFireTran, CurPlayerData.Instance.avatar.transform.GetComponent<SimDriving>().leftHandPos);

        rightHandFire = Instantiate(handFireR, Vector3.zero, Quaternion.Euler(Vector3.zero))  as GameObject;
        Transform rightHandFireTran = rightHandFire.transform;

        CommonFunctions.ResetTransform(rightHandFireTran, CurPlayerData.Instance.avatar.transform.GetComponent<SimDriving>().rightHandPos);

    }


    void OnDisable()
    {
        DestroyImmediate(leftHandFire);
        DestroyImmediate(rightHandFire);

    }

    void Update()
    {
        if (!Hlw3_NewPrepareWindow.Instance.isShow)
        {
            DestroyImmediate(this.gameObject);
        }
    }
}
