/*
 * At Start, replaces this object's mesh with the shared mesh of the resource named "L" plus LMesh;
 * for example, LMesh 3 loads "L3".
 */
using Boo.Lang.Runtime;
using UnityEngine;

[System.Serializable]
public class LShape : MonoBehaviour
{
	public int LMesh;

	public LShape()
	{
	}

	public virtual void Start()
	{
		MeshFilter meshFilter = (MeshFilter)Resources.Load(RuntimeServices.op_Addition("L", LMesh).ToString(), typeof(MeshFilter));
		((MeshFilter)gameObject.GetComponent(typeof(MeshFilter))).sharedMesh = ((MeshFilter)meshFilter.GetComponent(typeof(MeshFilter))).sharedMesh;
	}

	public virtual void Main()
	{
	}
}
