/*
 * Every 0.1 seconds, moves up to two randomly chosen particles of this object's particle emitter
 * to points sliding back and forth along the lines toward destination and destination2.
 */
using System;
using UnityEngine;

[Serializable]
public class drawlinefx : MonoBehaviour
{
    private ParticleEmitter particleS;
    private Transform myTransform;
    private Vector3 lineDraw;
    private Vector3 lineDraw2;
    private float t;
    public GameObject destination;
    public GameObject destination2;

    public virtual void Start()
    {
        myTransform = this.transform;
        StartCoroutine(this.Implode());
    }

    public virtual System.Collections.IEnumerator Implode()
    {
        yield return new WaitForSeconds(0.1f);
        Particle[] particles = this.particleEmitter.particles;
        // t swings between 0 and 1; at Time.time 1.3, PingPong gives 0.7, so each point sits 70%
        // of the way.
        t = Mathf.PingPong(Time.time, 1f) / 1f;
        lineDraw = Vector3.Lerp(myTransform.position, destination.transform.position, t);
        lineDraw2 = Vector3.Lerp(myTransform.position, destination2.transform.position, t);
        // With one particle both picks hit it, so lineDraw2 wins.
        if (particles.Length > 0)
        {
            particles[UnityEngine.Random.Range(0, particles.Length)].position = lineDraw;
            particles[UnityEngine.Random.Range(0, particles.Length)].position = lineDraw2;
        }

        this.particleEmitter.particles = particles;
        // Each pass starts the next, so the update keeps repeating.
        StartCoroutine_Auto(Implode());
    }

    public virtual void LateUpdate()
    {
    }

    public virtual void Main()
    {
    }
}
