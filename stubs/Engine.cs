// Stand-in for the Unity engine: the player's frame loop. This class is the stand-in's own, not
// Unity API: the host fills the build list, starts a scene and runs frames, clicks and keys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1f / 60f;
		public static readonly List<(string name, Action build)> BuildList = new List<(string, Action)>();
		public static readonly List<GameObject> Objects = new List<GameObject>();
		// What the device showed or played since the host last cleared it, one line each.
		public static readonly List<string> Log = new List<string>();
		public static string PrefsFile = "PlayerPrefs.txt";
		public static bool Quit;
		internal static bool Constructing;
		internal static readonly List<(MonoBehaviour owner, string method, float due)> Invokes = new List<(MonoBehaviour, string, float)>();
		static readonly List<(MonoBehaviour owner, IEnumerator routine, float due)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
		static readonly List<(Object obj, float due)> destroys = new List<(Object, float)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static int? pendingLevel;
		static Vector2? click;

		public static string SceneName => BuildList[Application.loadedLevel].name;

		public static void Start(int level)
		{
			Time.Reset();
			Input.Reset();
			PlayerPrefs.Load();
			Log.Clear();
			Quit = false;
			Objects.Clear();
			Invokes.Clear();
			routines.Clear();
			destroys.Clear();
			AudioListener.pause = false;
			Load(level);
		}

		public static void Click(float x, float y) => click = new Vector2(x, y);

		public static void Press(KeyCode key) => Input.Press(key);

		public static void Run(float seconds)
		{
			for (int n = (int)Math.Round(seconds / FrameTime); n > 0 && !Quit; n--)
				Frame();
		}

		public static void Frame()
		{
			Time.Advance();
			Input.Advance();
			var live = Behaviours().ToList();
			foreach (var b in live.Where(b => !b.started))
				Call(b, "Awake");
			foreach (var b in live.Where(b => !b.started))
			{
				b.started = true;
				Call(b, "Start");
			}
			foreach (var b in Behaviours().ToList())
				Call(b, "Update");
			foreach (var i in Invokes.Where(i => i.due <= Time.time).ToList())
			{
				Invokes.Remove(i);
				if (i.owner)
					Call(i.owner, i.method);
			}
			foreach (var r in routines.Where(r => r.due <= Time.time).ToList())
			{
				routines.Remove(r);
				Step(r);
			}
			// The engine sends OnGUI a pass for the click, if any, then a layout pass and the repaint.
			if (click is Vector2 at)
				GuiPass(at);
			click = null;
			GuiPass(null);
			GuiPass(null);
			foreach (var d in destroys.Where(d => d.due <= Time.time).ToList())
			{
				destroys.Remove(d);
				DestroyNow(d.obj);
			}
			if (pendingLevel is int level)
			{
				foreach (var o in Objects.Where(o => o.hideFlags != HideFlags.HideAndDontSave).ToList())
					DestroyNow(o);
				Load(level);
			}
		}

		// Calls OnTriggerEnter for a trigger, OnCollisionEnter for anything else, as physics would.
		public static void Touch(GameObject body, GameObject other)
		{
			if (!other.activeSelf)
				return;
			var collider = other.GetComponent<Collider>();
			if (collider.isTrigger)
				Send(body, "OnTriggerEnter", collider);
			else
				Send(body, "OnCollisionEnter", new Collision(other));
		}

		// Takes a prefab out of the scene: it is copied by Instantiate but never runs itself.
		public static GameObject Asset(GameObject prefab)
		{
			Objects.Remove(prefab);
			return prefab;
		}

		internal static void LoadLevel(int level)
		{
			Log.Add("Application.LoadLevel " + BuildList[level].name);
			pendingLevel = level;
		}

		static void Load(int level)
		{
			pendingLevel = null;
			Application.loadedLevel = level;
			BuildList[level].build();
		}

		static void GuiPass(Vector2? at)
		{
			GUI.Begin(at);
			foreach (var b in Behaviours().ToList())
				Call(b, "OnGUI");
		}

		static IEnumerable<MonoBehaviour> Behaviours() =>
			Objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<MonoBehaviour>().Where(b => b);

		internal static void Send(GameObject target, string message, params object[] args)
		{
			foreach (var b in target.components.OfType<MonoBehaviour>().ToList())
				Call(b, message, args);
		}

		static void Call(MonoBehaviour b, string name, params object[] args)
		{
			var key = (b.GetType(), name);
			if (!methods.TryGetValue(key, out var method))
				methods[key] = method = b.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (method != null && !b.destroyed && method.Invoke(b, args) is IEnumerator routine)
				Step((b, routine, 0f));
		}

		internal static void Step((MonoBehaviour owner, IEnumerator routine, float due) r)
		{
			// A coroutine ends with the behaviour that runs it.
			if (!r.owner || !r.routine.MoveNext())
				return;
			var wait = r.routine.Current is WaitForSeconds w ? w.seconds : 0f;
			routines.Add((r.owner, r.routine, Time.time + wait));
		}

		internal static void DestroyLater(Object obj, float t) => destroys.Add((obj, Time.time + t));

		internal static void DestroyNow(Object obj)
		{
			if (!obj)
				return;
			if (obj is GameObject go)
			{
				if (go.activeSelf)
					Send(go, "OnDisable");
				foreach (var c in go.components)
					c.destroyed = true;
				Objects.Remove(go);
			}
			obj.destroyed = true;
		}
	}
}
