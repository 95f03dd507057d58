using UnityEngine;

public class RestartGame : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        // Managers are purged first so the reloaded scene builds fresh singletons.
        PurgeMgr.Purge();
        Application.LoadLevel("DinDin");
    }
}
