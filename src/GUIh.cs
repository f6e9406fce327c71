/*
 * Fades the material's alpha from 2 downward in coroutine steps and destroys the object once it
 * nears zero.
 */
using UnityEngine;
using System.Collections;


[System.Serializable]
public class GUIh : MonoBehaviour
{
public GUIh() {
}
	public virtual void Start()
	{
		StartCoroutine_Auto(Fade());
	}
	
	public virtual IEnumerator Fade()
	{
		var color = renderer.material.color;
		float alpha = 2;
		
		while (alpha >= 0)
		{
			color.a = alpha;
			renderer.material.color = color;
			
			// Example: after 48 decrements alpha is 2 − 48×0.041 = 0.032, which triggers
			// destruction.
			if (alpha <= 0.040f)
			{
				Destroy(gameObject);			
			}
			yield return new WaitForSeconds (0.001f);
			alpha = alpha - 0.041f;
		}
	}
	
	public virtual void Main()
	{
	}
}
