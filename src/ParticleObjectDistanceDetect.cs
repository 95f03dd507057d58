/*
 * Stops all child particle systems on enable and plays them once the object is within
 * DetectDistance of SimDriving along z.
 */
using UnityEngine;

public class ParticleObjectDistanceDetect : MonoBehaviour {
    [Header("粒子系统离摄像机多少米时才触发")]
    public float DetectDistance = 50;

    private bool Detected;
    private ParticleSystem[] listPS;
	
    void OnEnable () {
        Detected = false;
        listPS = GetComponentsInChildren<ParticleSystem>();
        foreach (ParticleSystem ps in listPS)
        {
            ps.Stop(false);
        }
	}
	
	void Update () {
        if (Detected) return;
        // Only the z gap counts: 120 minus 75 gives 45, which is under the default of 50, and
        // negative gaps trigger too.
        float d = transform.position.z - SimDriving.Position.z;
        if (d <= DetectDistance)
        {
            Detected = true;
            foreach (ParticleSystem ps in listPS)
            {
                ps.Play(false);
            }
        }
	}
}
