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
	
	/// <summary>
	/// Alpha starts at 2 and drops 0.041 per step, so it stays fully opaque until it falls below 1;
	/// the object is destroyed near zero.
	/// </summary>
	public virtual IEnumerator Fade()
	{
		var c = renderer.material.color;
		float f = 2;
		
		while (f >= 0)
		{
			c.a = f;
			renderer.material.color = c;
			
			if (f <= 0.040f)
			{
				Destroy(gameObject);			
			}
			yield return new WaitForSeconds (0.001f);
			f = f - 0.041f;
		}
	}
	
	public virtual void Main()
	{
	}
}
