/*
 * On every physics step, redraws an eight-vertex jagged line from this object toward a random
 * nearby point, making a flickering bolt.
 */
using System;
using UnityEngine;

[Serializable]
public class lightning : MonoBehaviour
{
    private Vector3 start_point;
    private Vector3 end_point;
    private Transform myTransform;
    private Vector3 temp_start;
    private Vector3 temp_end;
    private float temp_bias_x;
    private float temp_bias_z;
    private float temp_bias_y;
    private float rangeMin;
    private float rangeMax;
    private float maxDeviate;
    private LineRenderer lr;

    public virtual void Awake()
    {
        // Objects named GEM(Clone) get a tighter bolt: end point within ±0.4 on x and y, each kink
        // within ±0.11.
        if (this.gameObject.name == "GEM(Clone)")
        {
            rangeMin = -0.4f;
            rangeMax = 0.4f;
            maxDeviate = 0.11f;
        }
        else
        {
            rangeMin = -1f;
            rangeMax = 1f;
            maxDeviate = 0.5f;
        }

        lr = (LineRenderer)GetComponent(typeof(LineRenderer));
        // Width tapers from 0.05 to 0; the vertex count of 8 matches the positions set below.
        lr.SetWidth(0.05f, 0f);
        lr.SetVertexCount(8);
        myTransform = this.transform;
    }

    public virtual void FixedUpdate()
    {
        start_point = myTransform.position;
        // end_point.z is never assigned and stays 0, so the bolt's z runs from the object's z
        // toward world z 0.
        end_point.x = UnityEngine.Random.Range(start_point.x + rangeMin, start_point.x + rangeMax);
        end_point.y = UnityEngine.Random.Range(start_point.y + rangeMin, start_point.y + rangeMax);
        temp_start = start_point;
        temp_end = new Vector3(0f, 0f, 0f);
        // Each step advances one eighth of the span; start x 2 and end x 2.8 give 0.1, so vertex 1
        // x falls in 2.1 ± maxDeviate.
        temp_bias_x = (end_point.x - start_point.x) / 8;
        temp_bias_z = (end_point.z - start_point.z) / 8;
        temp_bias_y = (end_point.y - start_point.y) / 8;
        lr.SetPosition(0, start_point);
        for (int i = 1; i < 8; i++)
        {
            temp_end.z = temp_start.z + temp_bias_z;
            temp_end.x = UnityEngine.Random.Range(temp_start.x - maxDeviate + temp_bias_x,
                temp_start.x + maxDeviate + temp_bias_x);
            temp_end.y = UnityEngine.Random.Range(temp_start.y - maxDeviate + temp_bias_y,
                temp_start.y + maxDeviate + temp_bias_y);
            lr.SetPosition(i, temp_end);
            temp_start = temp_end;
        }

        // Overwrites the random vertex 7 from the loop so the bolt ends exactly on end_point.
        lr.SetPosition(7, end_point);
    }

    public virtual void Main()
    {
    }
}
