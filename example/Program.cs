// The start: plays the Unity player's part for the game scripts. It builds the three scenes the way
// the scene files would, starts the main menu and runs the commands typed on standard input.
using System;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Host
{
	/// <summary>
	/// Shown again whenever a command has no known first word or its arguments fail to parse.
	/// </summary>
	public const string Help = "commands: wait S | click X Y | key Escape | touch NAME | drive V STEER SLIP | show";

	public static void Main()
	{
		Start("PlayerPrefs.txt");
		Console.WriteLine(Help);
		Console.Write(Report());
		string line;
		// Stops at the end of standard input or once Application.Quit has set Engine.Quit.
		while (!Engine.Quit && (line = Console.ReadLine()) != null)
			Console.Write(Do(line));
	}

	public static void Start(string prefsFile)
	{
		// Engine.Start reloads the settings from this path, and PlayerPrefs.Save writes them back
		// to it.
		Engine.PrefsFile = prefsFile;
		// A scene's position in this list is the index Application.LoadLevel(int) uses: 0 main
		// menu, 1 level, 2 level selection. Engine.Start(0) resets time, input and objects, then
		// builds the main menu.
		Engine.BuildList.Clear();
		Engine.BuildList.Add(("mainmenu", () => Scene<MainMenuOld>("MainMenu")));
		Engine.BuildList.Add(("level", Level));
		Engine.BuildList.Add(("levelselection", () => Scene<LevelsScript>("LevelSelection")));
		Engine.Start(0);
	}

	// Runs one command and tells what followed.
	public static string Do(string line)
	{
		// RemoveEmptyEntries keeps doubled spaces from making empty words; a blank line gives no
		// first word and falls to the default, which returns the help.
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Invariant culture, so "3.1" reads with a dot whatever the machine's locale.
		float Number(int i) => float.Parse(words[i], System.Globalization.CultureInfo.InvariantCulture);
		try
		{
			switch (words.FirstOrDefault())
			{
				case "wait":
					// Engine.Run turns seconds into a rounded count of 1/60 s frames, so "wait
					// 3.1" runs 186 frames, and it stops early if the game quits.
					Engine.Run(Number(1));
					break;
				case "click":
					Engine.Click(Number(1), Number(2));
					// The click is held until this frame's first GUI pass, where the first button
					// drawn that contains it takes it.
					Engine.Frame();
					break;
				case "key":
					Engine.Press(Enum.Parse<KeyCode>(words[1]));
					// Two frames because Input moves a press to down in the first and to up in the
					// second, so scripts see both GetKeyDown and GetKeyUp.
					Engine.Frame();
					Engine.Frame();
					break;
				case "touch":
					// Takes the first object with that name; Engine.Touch does nothing when that
					// object is inactive.
					var other = Engine.Objects.FirstOrDefault(o => o.name == words[1]);
					if (Car() == null || other == null)
						return "nothing here to touch: " + words[1] + "\n";
					Engine.Touch(Car().gameObject, other);
					Engine.Frame();
					break;
				case "drive":
					if (Car() == null)
						return "no car in this scene\n";
					Drive(Number(1), Number(2), Number(3));
					Engine.Frame();
					break;
				case "show":
					return Show();
				default:
					return Help + "\n";
			}
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
		{
			return Help + "\n";
		}
		return Report();
	}

	// The scene, the time, what the device did and the controls of the last repaint.
	public static string Report()
	{
		// The log is cleared after printing so each line shows once; GUI.Drawn holds only the last
		// pass, the repaint, because every pass clears it.
		var text = new StringBuilder($"[{Engine.SceneName}] time {Time.time:0.00}\n");
		foreach (var line in Engine.Log)
			text.Append("  > ").Append(line).Append('\n');
		Engine.Log.Clear();
		foreach (var control in GUI.Drawn)
			text.Append("  ").Append(control).Append('\n');
		return text.ToString();
	}

	static PlayerCar_Script Car() => Engine.Objects.Select(o => o.GetComponent<PlayerCar_Script>()).FirstOrDefault(c => c != null);

	// The physics' part: the car's speed, the wheels' rpm from it, the front wheels' steer and the slip.
	static void Drive(float speed, float steer, float slip)
	{
		Car().GetComponent<Rigidbody>().velocity = new Vector3(0, 0, speed);
		foreach (var wheel in Engine.Objects.Select(o => o.GetComponent<WheelCollider>()).Where(w => w != null))
		{
			// Revolutions a minute from speed over circumference: at 20 m/s with the 0.5 radius,
			// 20 / 3.14 × 60 ≈ 382 rpm.
			wheel.rpm = speed / (2 * MathF.PI * wheel.radius) * 60;
			// Only colliders whose object name starts with Front steer; in Level these are
			// FrontLeftCollider and FrontRightCollider, while the wheel mesh objects carry no
			// WheelCollider.
			wheel.steerAngle = wheel.name.StartsWith("Front") ? steer : 0;
			wheel.sidewaysSlip = slip;
		}
	}

	static string Show()
	{
		var text = new StringBuilder();
		// Grouping by name prints clones such as skid marks once, with their count and distinct
		// positions.
		foreach (var group in Engine.Objects.GroupBy(o => o.name))
		{
			var o = group.First();
			var r = o.transform.rotation;
			// Reads the quaternion back into degrees in the order Quaternion.Euler builds it; the
			// clamp keeps rounding past ±1 from turning Asin into NaN. Euler(0, 90, 0) prints as
			// (0.0, 90.0, 0.0).
			text.Append($"  {o.name} active={o.activeSelf} position={o.transform.position} rotation=({Degrees(MathF.Asin(Math.Clamp(2 * (r.w * r.x - r.y * r.z), -1, 1))):0.0}, "
				+ $"{Degrees(MathF.Atan2(2 * (r.w * r.y + r.x * r.z), 1 - 2 * (r.x * r.x + r.y * r.y))):0.0}, {Degrees(MathF.Atan2(2 * (r.w * r.z + r.x * r.y), 1 - 2 * (r.x * r.x + r.z * r.z))):0.0})");
			if (o.GetComponent<Animation>() is Animation animation)
				text.Append($" animation={animation.playing} speed={animation[animation.playing].speed:0.00}");
			if (o.GetComponent<GUIText>() is GUIText label)
				text.Append($" text=\"{label.text}\"");
			if (group.Count() > 1)
				text.Append($"; {group.Count()} in all, at " + string.Join(" ", group.Select(g => g.transform.position.ToString()).Distinct()));
			text.Append('\n');
		}
		return $"[{Engine.SceneName}] time {Time.time:0.00}\n" + text;
	}

	static float Degrees(float radians) => radians * 180 / MathF.PI;

	// An object with an AudioSource and the scene's script, its public textures and styles filled with
	// blank ones named after their field, as the scene file would.
	static T Scene<T>(string name) where T : MonoBehaviour
	{
		// The AudioSource is added before the script so the script finds it on its own object.
		var script = new GameObject(name, typeof(AudioSource)).AddComponent<T>();
		foreach (var field in typeof(T).GetFields())
		{
			// Blanks are named after their field, which is what reports print after style= and
			// bg=; a skin gets thirteen custom styles, custom0 to custom12.
			if (field.FieldType == typeof(Texture2D))
				field.SetValue(script, new Texture2D(1, 1) { name = field.Name });
			else if (field.FieldType == typeof(GUIStyle))
				field.SetValue(script, new GUIStyle { name = field.Name });
			else if (field.FieldType == typeof(GUISkin))
				field.SetValue(script, new GUISkin { name = field.Name, customStyles = Enumerable.Range(0, 13).Select(i => new GUIStyle { name = "custom" + i }).ToArray() });
		}
		return script;
	}

	/// <summary>
	/// A named, tagged collider half a unit above the ground; Engine.Touch sends OnTriggerEnter
	/// when isTrigger is set and OnCollisionEnter otherwise.
	/// </summary>
	static GameObject Thing(string name, string tag, bool trigger, float x, float z)
	{
		var thing = new GameObject(name, typeof(Collider)) { tag = tag };
		thing.GetComponent<Collider>().isTrigger = trigger;
		thing.transform.position = new Vector3(x, 0.5f, z);
		return thing;
	}

	static void Level()
	{
		var car = Scene<PlayerCar_Script>("Car");
		car.gameObject.AddComponent<Rigidbody>();
		// The three food triggers lie ahead of the car along z at 20, 40 and 60.
		car.pizzaa = new[] { Thing("Pizza", "PizzaCollider", true, 0, 20), Thing("Donut", "DonetCollider", true, 2, 40), Thing("IceCream", "IceCreamCollider", true, -2, 60) };
		Thing("WinPoint", "Untagged", true, 0, 200);
		Thing("Obstacle", "Colliders", false, 3, 100);
		// Asset takes the skid mark out of Engine.Objects, so it never runs or shows; each wheel
		// gets it as the prefab to copy.
		var skidMark = Engine.Asset(new GameObject("SkidMark", typeof(SM_destroyThisTimed)));
		foreach (var (wheel, x, z) in new[] { ("FrontLeft", -0.8f, 1.3f), ("FrontRight", 0.8f, 1.3f), ("RearLeft", -0.8f, -1.3f), ("RearRight", 0.8f, -1.3f) })
		{
			var collider = new GameObject(wheel + "Collider", typeof(WheelCollider)).GetComponent<WheelCollider>();
			// With centre zero, radius 0.5 and suspension 0.3 the ground ray reaches 0.8 down, so
			// a wheel at height 0.6 hits the ground at 0.
			collider.transform.position = new Vector3(x, 0.6f, z);
			var mesh = new GameObject(wheel, typeof(WheelAlignment_Script)).GetComponent<WheelAlignment_Script>();
			mesh.CorrespondingCollider = collider;
			mesh.SlipPrefab = skidMark;
		}
		var clips = new[] { "Cheer", "Clap", "Jump" }.Select(n => new AnimationClip { name = n }).ToArray();
		var spectator = new GameObject("Spectator", typeof(Animation), typeof(SM_animRandomizer));
		foreach (var clip in clips)
			spectator.GetComponent<Animation>().AddClip(clip, clip.name);
		spectator.GetComponent<SM_animRandomizer>().animList = clips;
		var flag = new GameObject("Flag", typeof(Animation), typeof(SM_animSpeedRandomizer)).GetComponent<Animation>();
		// Setting clip makes Wave the default, so Animation.playing reads Wave before any Play
		// call.
		flag.AddClip(flag.clip = new AnimationClip { name = "Wave" }, "Wave");
		new GameObject("FpsCounter", typeof(ShowFps));
	}
}
