/*
 * Spawns a GemCircleB prefab at this object's position, parents this object under it, then fades
 * its material from opaque by 0.06 alpha each frame.
 */
using System;
using UnityEngine;

[Serializable]
public class gemCircle : MonoBehaviour
{
    public virtual void Start()
    {
        GameObject gemCircleTemp;
        var color = this.renderer.material.color;
        color.a = 1f;
        this.renderer.material.color = color;
        gemCircleTemp = (GameObject)Instantiate(Resources.Load("GemCircleB", typeof(GameObject)), this.transform
            .position, Quaternion.Euler(0f, 0f, 0f));
        this.gameObject.transform.parent = gemCircleTemp.transform;
    }

    public virtual void Update()
    {
        var color = this.renderer.material.color;
        // Alpha reaches zero after about 17 frames, since 1 / 0.06 ≈ 16.7.
        color.a = this.renderer.material.color.a - 0.06f;
        this.renderer.material.color = color;
    }

    public virtual void Main()
    {
    }
}
