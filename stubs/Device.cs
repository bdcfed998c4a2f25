// Stand-in for the Unity engine: time, input, screen, saved settings, resources and the phone's
// sound and device calls. Each device or sound call prints one line to Engine.Log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode { Escape }

	public enum AndroidActivityIndicatorStyle { Large }

	public static class Screen
	{
		// As in the engine, a script's constructor and field initialisers may not read the size.
		public static int width => Read("width", 1280);
		public static int height => Read("height", 720);

		static int Read(string name, int value) => Engine.Constructing
			? throw new InvalidOperationException("get_" + name + " is not allowed to be called from a MonoBehaviour constructor (or instance field initializer), call it in Awake or Start instead.")
			: value;
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }

		internal static void Reset() => (timeScale, time, deltaTime, realtimeSinceStartup) = (1f, 0f, 0f, 0f);

		internal static void Advance()
		{
			deltaTime = Engine.FrameTime * timeScale;
			time += deltaTime;
			realtimeSinceStartup += Engine.FrameTime;
		}
	}

	// A pressed key is down for one frame and comes up in the next.
	public static class Input
	{
		static KeyCode? pressed, down, up;

		internal static void Reset() => pressed = down = up = null;

		internal static void Press(KeyCode key) => pressed = key;

		internal static void Advance() => (up, down, pressed) = (down, pressed, null);

		public static bool GetKeyDown(KeyCode key) => down == key;

		public static bool GetKey(KeyCode key) => down == key;

		public static bool GetKeyUp(KeyCode key) => up == key;
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		static readonly Dictionary<string, string> strings = new Dictionary<string, string>();

		public static int GetInt(string key) => ints.TryGetValue(key, out var v) ? v : 0;

		public static string GetString(string key) => strings.TryGetValue(key, out var v) ? v : "";

		public static void SetInt(string key, int value) => ints[key] = value;

		public static void SetString(string key, string value) => strings[key] = value;

		// One line a key: "int" or "string", a tab, the key, a tab, the value.
		public static void Save() => File.WriteAllLines(Engine.PrefsFile,
			ints.Select(p => "int\t" + p.Key + "\t" + p.Value).Concat(strings.Select(p => "string\t" + p.Key + "\t" + p.Value)));

		internal static void Load()
		{
			ints.Clear();
			strings.Clear();
			if (!File.Exists(Engine.PrefsFile))
				return;
			foreach (var parts in File.ReadAllLines(Engine.PrefsFile).Select(l => l.Split('\t')))
			{
				if (parts[0] == "int")
					SetInt(parts[1], int.Parse(parts[2]));
				else
					SetString(parts[1], parts[2]);
			}
		}
	}

	public static class Resources
	{
		// Finds the placeholder beside the game library: a .png gives a Texture2D, a .wav an AudioClip.
		public static Object Load(string path)
		{
			var file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (File.Exists(file + ".png"))
				return new Texture2D(1, 1) { name = path };
			if (File.Exists(file + ".wav"))
				return new AudioClip { name = path };
			return null;
		}
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }

		public static void LoadLevel(string name) => Engine.LoadLevel(Engine.BuildList.FindIndex(s => s.name == name));

		public static void LoadLevel(int index) => Engine.LoadLevel(index);

		public static void Quit()
		{
			Engine.Log.Add("Application.Quit");
			// The engine writes the settings when the application quits.
			PlayerPrefs.Save();
			Engine.Quit = true;
		}

		public static void OpenURL(string url) => Engine.Log.Add("Application.OpenURL " + url);
	}

	public class AudioClip : Object
	{
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public class AudioSource : Behaviour
	{
		void Sound(string what) => Engine.Log.Add(gameObject.name + ": AudioSource." + what + (AudioListener.pause ? " (listener paused, silent)" : ""));

		public void Play() => Sound("Play");

		public void Stop() => Sound("Stop");

		public void PlayOneShot(AudioClip clip) => Sound("PlayOneShot " + clip?.name);
	}

	public static class Handheld
	{
		static AndroidActivityIndicatorStyle style;

		public static void Vibrate() => Engine.Log.Add("Handheld.Vibrate");

		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle value) => style = value;

		public static void StartActivityIndicator() => Engine.Log.Add("Handheld.StartActivityIndicator " + style);

		public static void StopActivityIndicator() => Engine.Log.Add("Handheld.StopActivityIndicator");
	}
}
