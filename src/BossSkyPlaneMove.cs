using UnityEngine;

public class BossSkyPlaneMove : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }
    void LateUpdate()
    {

        // Keeps the sky plane 50 units behind the player in z every frame, after movement has run.
        Vector3 newpos = SimDriving.Position + new Vector3(0f, 0f, -50f);
        transform.position = newpos;
    }
}
