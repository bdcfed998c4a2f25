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
		//Random list id selected by first rounding a random value between 0 to the array length
		float tmpInt = Mathf.Round(UnityEngine.Random.Range(0, animList.Length));
		
		//Passing the value to the actualAnim variable
		actualAnim = animList[(int)tmpInt];

		//Playing the animation
		GetComponent<Animation>().Play(actualAnim.name);
		
		//Set a random speed for the just selected animation
		GetComponent<Animation>()[actualAnim.name].speed = UnityEngine.Random.Range(minSpeed, maxSpeed);
	}
}
