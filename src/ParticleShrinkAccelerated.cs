/*
 * Waits delayTime seconds after the particle system starts playing, then each frame accelerates
 * every particle toward the origin, removes those within one unit of it, and stops and deactivates
 * the object once none remain.
 */
using UnityEngine;

public class ParticleShrinkAccelerated : MonoBehaviour
{
    [SerializeField, Header( "回收延迟，n秒后开始回收" )] float delayTime = 0.3f;
    [SerializeField, Header( "回收物理加速度" )] float accelerated;
    float leftTime;
    bool started;
    ParticleSystem.Particle[] ps;

    void Update()
    {
        if ( !particleSystem ) return;
        // Zero playback time re-arms the delay for the next play.
        if ( particleSystem.time == 0 ) {
            if ( started ) {
                started = false;
            }
            return;
        }
        if ( !started ) {
            started = true;
            leftTime = delayTime;
        }
        if ( leftTime > 0 )
            leftTime -= Time.deltaTime;
        else
            ResetParticleVel();
    }

    void ResetParticleVel()
    {
        if ( ps == null )
            ps = new ParticleSystem.Particle[particleSystem.maxParticles + 1];
        int n = particleSystem.GetParticles( ps );
        int t = 0;
        for ( int i = 0; i < n; i++ ) {
            // Skipped particles are dropped, since only the first t are written back.
            if ( ps[i].position.magnitude < 1 ) continue;
            Vector3 dir = ps[i].position.normalized;
            ps[t] = ps[i];
            // dir points outward, so subtracting pulls inward; accelerated 10 at 0.02 s takes 0.2
            // off per frame.
            ps[t++].velocity -= accelerated * Time.deltaTime * dir;
        }
        particleSystem.SetParticles( ps, t );
        if ( t == 0 ) {
            particleSystem.Stop();
            gameObject.SetActive( false );
            ps = null;
        }

    }
}
