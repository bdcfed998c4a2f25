// Stand-in for the Unity engine: objects, components and behaviours, only what the game scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum HideFlags { None = 0, HideAndDontSave = 61 }

	public class Object
	{
		public string name;
		public HideFlags hideFlags;
		internal bool destroyed;

		// A destroyed object reads as null and false, as in the engine.
		public static implicit operator bool(Object o) => o is not null && !o.destroyed;
		public static bool operator ==(Object a, Object b) => ReferenceEquals(a ? a : null, b ? b : null);
		public static bool operator !=(Object a, Object b) => !(a == b);

		public static void Destroy(Object obj, float t = 0f) => Engine.DestroyLater(obj, t);

		public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var source = (GameObject)original;
			// Unlike Unity, which takes any object and calls Awake on an active clone at once,
			// this stub accepts only a GameObject, shallow-copies its components and leaves Awake
			// for the next frame.
			var copy = new GameObject(source.name + "(Clone)") { tag = source.tag, activeSelf = source.activeSelf };
			foreach (var c in source.components.Where(c => c is not Transform))
				copy.components.Add(c.CopyTo(copy));
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf { get; internal set; } = true;
		internal readonly List<Component> components = new List<Component>();
		public readonly Transform transform;

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			foreach (var type in components)
				AddComponent(type);
			Engine.Objects.Add(this);
		}

		/// <summary>
		/// Deactivating sends OnDisable, but unlike Unity this stub never sends OnEnable on
		/// activation.
		/// </summary>
		public void SetActive(bool value)
		{
			if (activeSelf && !value)
				Engine.Send(this, "OnDisable");
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		/// <summary>
		/// Unity calls Awake during AddComponent on an active object; here Awake waits for the next
		/// Engine.Frame.
		/// </summary>
		public Component AddComponent(Type type)
		{
			Engine.Constructing = typeof(MonoBehaviour).IsAssignableFrom(type);
			Component c;
			try { c = (Component)Activator.CreateInstance(type); }
			finally { Engine.Constructing = false; }
			c.gameObject = this;
			c.name = name;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		internal Component CopyTo(GameObject owner)
		{
			var c = (Component)MemberwiseClone();
			c.gameObject = owner;
			if (c is MonoBehaviour b)
				b.started = false;
			return c;
		}
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void Invoke(string methodName, float time) => Engine.Invokes.Add((this, methodName, Time.time + time));

		public void CancelInvoke(string methodName) => Engine.Invokes.RemoveAll(i => i.owner == this && i.method == methodName);

		// The first step runs at once; the rest run in the frame loop.
		public void StartCoroutine(IEnumerator routine) => Engine.Step((this, routine, 0f));
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 up => rotation * Vector3.up;

		public Vector3 TransformPoint(Vector3 point) => position + rotation * point;
	}

	public sealed class ExecuteInEditMode : Attribute
	{
	}
}

namespace UnityScript.Lang
{
}
