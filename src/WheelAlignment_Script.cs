/*
 * Places and spins a visible wheel to follow its WheelCollider each frame, and spawns a slip
 * effect where the wheel slides sideways.
 */
using System;
using UnityEngine;


[Serializable]
public class WheelAlignment_Script : MonoBehaviour
{
	public WheelCollider CorrespondingCollider;
	
	//Optional prefab spawned where the wheel slips sideways
	public GameObject SlipPrefab;
	
	//Wheel rotation addition
	public float RotationValue = 0;
	
	public virtual void Update()
	{
		RaycastHit wheelHit;
		wheelHit = default(RaycastHit);
		
		//Point at the local center of the component
		Vector3 lp = this.CorrespondingCollider.transform.TransformPoint(this.CorrespondingCollider.center);
		
		//Shoot a raycast 
		if (Physics.Raycast(lp, - this.CorrespondingCollider.transform.up, out wheelHit, this.CorrespondingCollider.suspensionDistance + this.CorrespondingCollider.radius)) 
			this.transform.position = wheelHit.point + this.CorrespondingCollider.transform.up * this.CorrespondingCollider.radius;

		else this.transform.position = lp - this.CorrespondingCollider.transform.up * this.CorrespondingCollider.suspensionDistance;

		this.transform.rotation = this.CorrespondingCollider.transform.rotation * Quaternion.Euler(this.RotationValue, this.CorrespondingCollider.steerAngle, 0);
		// rpm times 6 turns revolutions per minute into degrees per second (360 / 60); 100 rpm
		// over 0.02 s adds 12 degrees.
		this.RotationValue = this.RotationValue + this.CorrespondingCollider.rpm * 6 * Time.deltaTime;

		WheelHit hit;
		hit = default(WheelHit);
		
		this.CorrespondingCollider.GetGroundHit(out hit);		
		// Slip of 2 or less, or no prefab assigned, spawns nothing; otherwise a prefab is created
		// at the contact point on every frame the slip stays high.
		if (Mathf.Abs(hit.sidewaysSlip) <= 2.0f || !this.SlipPrefab)
			return;
		
		Instantiate(this.SlipPrefab, hit.point, Quaternion.identity);
	}
}
