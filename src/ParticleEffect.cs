/*
 * Wraps a ParticleSystem for pooling: once the effect stops being alive and is not marked cached,
 * LateUpdate hands it back to PerticlesPoolingManager.
 */
using UnityEngine;

public class ParticleEffect : MonoBehaviour {

    public ParticlesType particleType;
    public ParticleSystem particle = null;
    public int played;
    public bool cached = true;

    void Start()
    {

    }

    void LateUpdate()
    {
        if(particle)
        if (!particle.IsAlive() && !cached)
        {
            PerticlesPoolingManager.instance.DestroyInCache(this);
        }
    }

    public void Play()
    {
        played++;
        particle.Play();
    }

    public void Stop()
    {
        particle.Stop();
    }
}
