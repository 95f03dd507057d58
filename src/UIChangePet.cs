using UnityEngine;

/// <summary>
/// Empty behaviour; has no fields or logic to keep.
/// </summary>
public class UIChangePet : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
