using System;
using UnityEngine;


[Serializable]
public class SM_animSpeedRandomizer : MonoBehaviour
{
	public float minSpeed = 0.7f;
	public float maxSpeed = 1.5f;
	
	/// <summary>
	/// Picks the speed once, between minSpeed and maxSpeed, for the Animation's default clip.
	/// </summary>
	public virtual void Start()
	{
		//Set a random speed for the default animation clip
		GetComponent<Animation>()[GetComponent<Animation>().clip.name].speed = UnityEngine.Random.Range(minSpeed, maxSpeed);
	}
}
