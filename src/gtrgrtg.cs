/*
 * Spins this object every frame, 1 degree per second about local x and 10 about local y.
 */
using System;
using UnityEngine;

[Serializable]
public class gtrgrtg : MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        this.transform.Rotate(Vector3.right * Time.deltaTime);
        this.transform.Rotate(10f * Vector3.up * Time.deltaTime, Space.Self);
    }

    public virtual void Main()
    {
    }
}
