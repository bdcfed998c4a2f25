// Stand-in for the Unity engine: physics against a flat ground at height 0, and animation. The host
// plays the physics' part by setting the velocity and the wheels' rpm, steer angle and slip.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class Collision
	{
		public Collision(GameObject other) => gameObject = other;

		public GameObject gameObject { get; }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public struct RaycastHit
	{
		public Vector3 point;
	}

	public struct WheelHit
	{
		public Vector3 point;
		public float sidewaysSlip;
	}

	public class WheelCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float suspensionDistance = 0.3f;
		public float steerAngle;
		public float rpm;
		// Set by the host: how far the tyre slides sideways.
		public float sidewaysSlip;

		// Touches the ground when it lies within suspension plus radius below the wheel's centre.
		public bool GetGroundHit(out WheelHit hit)
		{
			hit = default(WheelHit);
			if (!Physics.Raycast(transform.TransformPoint(center), -transform.up, out var ground, suspensionDistance + radius))
				return false;
			hit.point = ground.point;
			hit.sidewaysSlip = sidewaysSlip;
			return true;
		}
	}

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default(RaycastHit);
			if (origin.y < 0 || direction.y >= 0)
				return false;
			float distance = origin.y / -direction.y * direction.magnitude;
			if (distance > maxDistance)
				return false;
			hitInfo.point = origin + direction * (origin.y / -direction.y);
			return true;
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public class AnimationClip : Object
	{
	}

	public class AnimationState
	{
		public float speed = 1f;
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		// The clip playing: the default one until Play names another.
		public string playing => playingName ?? clip?.name;
		string playingName;

		public void AddClip(AnimationClip clip, string newName) => states[newName] = new AnimationState();

		public bool Play(string animation)
		{
			playingName = animation;
			return true;
		}

		public AnimationState this[string name] => states[name];
	}
}
