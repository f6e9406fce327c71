/*
 * Fades a material in from the inspector alpha cA, then scrolls its main texture vertically.
 */
using UnityEngine;

[System.Serializable]
public class GUIv : MonoBehaviour
{
	public float scrollSpeed;
	public float offset;
	public float rotate;
	public float cA ;
	public GUIv() {
	scrollSpeed = 0.5f;	
	}
	public virtual void Start()
	{
		Color col = renderer.material.color;
		col.a = cA;
		renderer.material.color = col;
	}

	
	public virtual void Update()
	{
		// Below 1, cA gains 0.01 per frame; from 0 that takes about 100 frames before scrolling
		// starts.
		if (cA >= 1f)
		{
			// Offset advances by a tenth of scrollSpeed per second, 0.05 at the default 0.5.
			offset += (Time.deltaTime * scrollSpeed) / 10;
			renderer.material.SetTextureOffset ("_MainTex", new Vector2(0,offset));
		}else{
			cA = cA+ 0.01f;
			Color col = renderer.material.color;
			col.a = cA;
			renderer.material.color = col;
		}
	}
	
	public virtual void Main()
	{
	}
}
