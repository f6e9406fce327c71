/*
 * Spins the object about its local z axis every frame: at the fixed rate spd when randr is off,
 * otherwise at a speed that drifts randomly.
 */
using UnityEngine;

#pragma warning disable 109

#pragma warning disable 219

#pragma warning disable 168

#pragma warning disable 162

#pragma warning disable 219

#pragma warning disable 168

#pragma warning disable 162

[System.Serializable]
public class GEMGRADE : MonoBehaviour
{
	Transform myTransform;
	public bool randr;
	float randrs;
	public float spd;
	
	public GEMGRADE()
	{
		this.spd = 0.1f;
	}
	
	public virtual void Awake()
	{
		this.myTransform = this.transform;
	}
	
	public virtual void Update()
	{
		if (!(this.randr))
		{
			this.myTransform.Rotate(0, 0, this.spd);
		}
		else
		{
			// The random step adds to randrs, so the spin speed wanders as an unbounded random
			// walk rather than jittering around zero.
			this.randrs += Random.Range(-0.06f, 0.06f);
			this.myTransform.Rotate(0, 0, this.randrs);
		}
	}
	
	public virtual void Main()
	{
	}
}
