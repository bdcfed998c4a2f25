/*
 * Destroys its own game object destroyTime seconds after Start, 5 by default.
 */
using System;
using UnityEngine;


[Serializable]
public class SM_destroyThisTimed : MonoBehaviour
{
	public float destroyTime = 5;
	
	public virtual void Start()
	{
		Destroy(gameObject, destroyTime);
	}

	public virtual void Update()
	{
	}
}
