using System;
using System.Collections.Generic;
using UnityEngine;


[Serializable]
public class SM_animRandomizer : MonoBehaviour
{
	//List of the animations we want the object to randomly choose from
	public AnimationClip[] animList;
	public AnimationClip actualAnim;
	public float minSpeed = 0.7f;
	public float maxSpeed = 1.5f;
	
	/// <summary>
	/// Random.Range with int arguments excludes the maximum, so the index runs from 0 to Length-1.
	/// An empty animList throws on the index.
	/// </summary>
	public virtual void Start()
	{
		//Random list id between 0 and the array length, passed to the actualAnim variable
		actualAnim = animList[UnityEngine.Random.Range(0, animList.Length)];

		//Playing the animation
		GetComponent<Animation>().Play(actualAnim.name);
		
		//Set a random speed for the just selected animation
		GetComponent<Animation>()[actualAnim.name].speed = UnityEngine.Random.Range(minSpeed, maxSpeed);
	}
}
