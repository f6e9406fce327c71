/*
 * Lowers the material alpha by 0.01 every frame, with no clamp and no self-destruction.
 */
using UnityEngine;

[System.Serializable]
public class HealPlane : MonoBehaviour
{
public HealPlane() {
}
	public virtual void Update()
	{
		Color col = renderer.material.color;
		col.a = col.a - 0.01f;
		renderer.material.color = col;
	}
	
	public virtual void Main()
	{
	}
}
