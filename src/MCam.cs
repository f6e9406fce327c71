/*
 * Unity component that holds one public audio clip field, Mus1, and three private references; its
 * Start and Main are empty.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class MCam : MonoBehaviour
{
	private Transform myTransform;

	private Transform myTransformT;

	private GameObject About;

	public AudioClip Mus1;

	public virtual void Start()
	{
	}

	public virtual void Main()
	{
	}
}
