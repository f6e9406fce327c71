/*
 * Component with an empty Start and Main; it adds no behaviour.
 */
using UnityEngine;

[System.Serializable]
public class HealPlane2 : MonoBehaviour
{
public HealPlane2() {
}
	public virtual void Start()
	{
	}
	
	public virtual void Main()
	{
	}
}
