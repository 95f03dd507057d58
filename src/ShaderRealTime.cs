/*
 * Publishes Time.realtimeSinceStartup each frame as the global shader float _ShaderRealTime. SetUp
 * adds one instance to the object from Global.FindSingInstance.
 */
using UnityEngine;

public class ShaderRealTime : MonoBehaviour {

    public static void SetUp() {
        var go = Global.FindSingInstance();
        if (go.GetComponent<ShaderRealTime>() == null) {
            go.AddComponent<ShaderRealTime>();
        }
    }
    void Update()
    {
        Shader.SetGlobalFloat("_ShaderRealTime", Time.realtimeSinceStartup);
    }
}
