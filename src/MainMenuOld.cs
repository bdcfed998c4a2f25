/*
 * Runs a Unity menu as a small state machine keyed by the Status string. The "loading" screen
 * shows a title and a time-driven progress bar, and OnGUI then switches once to "mainmenu". From
 * there, buttons lead to the "control", "help" and "exit" screens, or start a coroutine that loads
 * level selection. Start must run first, because it sets the bar geometry, font size and click
 * sound, and normalizes the saved TurnControl and MusicOn preferences. Music and control choices
 * live in PlayerPrefs, saved on each change and reread every frame rather than cached in fields.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class MainMenuOld : MonoBehaviour
{
	public Texture2D tittle;

	public Texture2D progressBarEmpty;

	public Texture2D progressBarFull;

	/// <summary>
	/// Written by Update. Only values above 1 end the loading screen, and drawing clamps it to the
	/// range 0 to 1.
	/// </summary>
	private float progress;

	private Vector2 pos;

	private Vector2 size;

	/// <summary>
	/// Latch set once when loading ends; nothing in this class clears it.
	/// </summary>
	private bool ProgressDone;

	/// <summary>
	/// Current screen. Each OnGUI block compares it against one literal value, so every assignment
	/// must use exactly the same spelling as its block.
	/// </summary>
	private string Status;

	public GUISkin guiSkin;

	public Texture2D texTitle;

	public Texture2D texMusicOn;

	public Texture2D texMusicOff;

	public Texture2D controlSimple;

	public Texture2D controlSimpleSelected;

	public Texture2D controlTilt;

	public Texture2D controlTiltSelected;

	public Texture2D settingsMenuBG;

	public Texture2D HelpBG;

	public Texture2D settingsMenuTittle;

	public Texture2D texBack;

	public Texture2D help;

	public Texture2D ExitDialog;

	/// <summary>
	/// Loaded by name from Resources in Start and played on every button press.
	/// </summary>
	private AudioClip clicksound;

	public void Start()
	{
		// Reads Screen size once, at start. On 1920x1080 the bar sits at (576, 864) and is
		// 768x54.
		pos = new Vector2(Screen.width * 0.3f, Screen.height * 0.8f);
		size = new Vector2(Screen.width * 0.4f, Screen.height * 0.05f);
		Status = "loading";
		// Font size scales with the shorter screen side: on 1920x1080, integer division gives 1080
		// / 22 = 49.
		guiSkin.customStyles[0].fontSize = Mathf.Min(Screen.width, Screen.height) / 22;
		clicksound = (Resources.Load("click") as AudioClip);
		// Any other stored value, including the empty string returned for a missing key, becomes
		// the tilt mode, so the control screen always finds one of the two modes.
		if (PlayerPrefs.GetString("TurnControl") != "steering" && PlayerPrefs.GetString("TurnControl") != "accelometer")
		{
			PlayerPrefs.SetString("TurnControl", "accelometer");
		}
		// Only the exact string "False" keeps music off. A missing or other value turns music on
		// and is saved as "True", so later checks see only these two values.
		if (PlayerPrefs.GetString("MusicOn") == "False")
		{
			PlayerPrefs.SetString("MusicOn", "False");
			PlayerPrefs.Save();
			GetComponent<AudioSource>().Stop();
		}
		else
		{
			PlayerPrefs.SetString("MusicOn", "True");
			PlayerPrefs.Save();
			GetComponent<AudioSource>().Play();
		}
	}

	public void Update()
	{
		// Time.time counts from game start, so the bar fills in ten seconds of game time, at 0.1
		// per second.
		progress = Time.time * 0.1f;
	}

	public void OnGUI()
	{
		if (Status == "loading")
		{
			GUI.DrawTexture(new Rect(Screen.width * 0.25f, Screen.height * 0.15f, Screen.width * 0.5f, Screen.height * 0.25f), tittle);
			GUI.DrawTexture(new Rect(pos.x, pos.y, size.x, size.y), progressBarEmpty);
			// Filled width is size.x times the clamped progress: at 0.5 on a 1920-wide screen, 768
			// * 0.5 = 384 pixels.
			GUI.DrawTexture(new Rect(pos.x, pos.y, size.x * Mathf.Clamp01(progress), size.y), progressBarFull);
		}
		// Progress passes 1 about ten seconds after the game started. The ProgressDone latch makes
		// this switch happen only once, so later screens are not forced back to the main menu.
		if (progress > 1f && !ProgressDone)
		{
			Status = "mainmenu";
			ProgressDone = true;
		}
		GUI.skin = guiSkin;
		// The screens are separate ifs, not else-if. A switch to a later block, such as mainmenu
		// to control, draws the new screen in the same pass, while a switch back to an earlier
		// block appears on the next OnGUI call.
		if (Status == "mainmenu")
		{
			GUI.Label(new Rect(Screen.width * 0.01f, Screen.height * 0.02f, Screen.height * 0.3f, Screen.height * 0.35f), string.Empty, guiSkin.customStyles[5]);
			// The empty-string addition turns the stored count into label text; a missing key
			// reads as 0.
			GUI.Label(new Rect(Screen.width * 0.1f, Screen.height * 0.061f, Screen.width * 0.1f, Screen.height * 0.1f), RuntimeServices.op_Addition(string.Empty, PlayerPrefs.GetInt("Pizza")), guiSkin.customStyles[0]);
			GUI.Label(new Rect(Screen.width * 0.1f, Screen.height * 0.17f, Screen.width * 0.1f, Screen.height * 0.1f), RuntimeServices.op_Addition(string.Empty, PlayerPrefs.GetInt("Donut")), guiSkin.customStyles[0]);
			GUI.Label(new Rect(Screen.width * 0.1f, Screen.height * 0.28f, Screen.width * 1f, Screen.width * 1f), RuntimeServices.op_Addition(string.Empty, PlayerPrefs.GetInt("IceCream")), guiSkin.customStyles[0]);
			if (GUI.Button(new Rect(Screen.width * 0.84f, Screen.height * 0.76f, Screen.width * 0.13f, Screen.width * 0.13f), string.Empty, guiSkin.customStyles[1]))
			{
				GetComponent<AudioSource>().PlayOneShot(clicksound);
				StartCoroutine(showLoading());
			}
			// The icon reflects the saved state, and pressing it flips that state. The new value
			// is saved before the AudioSource is stopped or started.
			if (PlayerPrefs.GetString("MusicOn") == "True")
			{
				if (GUI.Button(new Rect(Screen.width * 0.3f, Screen.height * 0.8f, Screen.width * 0.1f, Screen.width * 0.1f), texMusicOn, guiSkin.customStyles[0]))
				{
					GetComponent<AudioSource>().PlayOneShot(clicksound);
					PlayerPrefs.SetString("MusicOn", "False");
					PlayerPrefs.Save();
					GetComponent<AudioSource>().Stop();
				}
			}
			else if (GUI.Button(new Rect(Screen.width * 0.3f, Screen.height * 0.8f, Screen.width * 0.1f, Screen.width * 0.1f), texMusicOff, guiSkin.customStyles[0]))
			{
				GetComponent<AudioSource>().PlayOneShot(clicksound);
				PlayerPrefs.SetString("MusicOn", "True");
				PlayerPrefs.Save();
				GetComponent<AudioSource>().Play();
			}
			if (GUI.Button(new Rect(Screen.width * 0.03f, Screen.height * 0.76f, Screen.width * 0.13f, Screen.width * 0.13f), string.Empty, guiSkin.customStyles[2]))
			{
				GetComponent<AudioSource>().PlayOneShot(clicksound);
				Status = "control";
			}
			// Plays only the click sound; nothing else happens.
			if (GUI.Button(new Rect(Screen.width * 0.45f, Screen.height * 0.8f, Screen.width * 0.1f, Screen.width * 0.1f), string.Empty, guiSkin.customStyles[3]))
			{
				GetComponent<AudioSource>().PlayOneShot(clicksound);
			}
			if (GUI.Button(new Rect(Screen.width * 0.6f, Screen.height * 0.8f, Screen.width * 0.1f, Screen.width * 0.1f), string.Empty, guiSkin.customStyles[4]))
			{
				GetComponent<AudioSource>().PlayOneShot(clicksound);
				Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
			}
			// Escape is held-key polled, so the exit dialog opens while the key is down; setting
			// the same state again has no further effect.
			if (Input.GetKey(KeyCode.Escape))
			{
				Status = "exit";
			}
		}
		if (Status == "control")
		{
			GUI.DrawTexture(new Rect(Screen.width * 0.25f, Screen.height * 0.1f, Screen.width * 0.5f, Screen.height * 0.25f), settingsMenuTittle);
			if (GUI.Button(new Rect(Screen.width * 0.04f, Screen.height * 0.87f, Screen.width * 0.125f, Screen.height * 0.125f), texBack, guiSkin.customStyles[0]))
			{
				GetComponent<AudioSource>().PlayOneShot(clicksound);
				Status = "mainmenu";
			}
			if (GUI.Button(new Rect(Screen.width * 0.8f, Screen.height * 0.87f, Screen.width * 0.125f, Screen.height * 0.125f), help, guiSkin.customStyles[0]))
			{
				GetComponent<AudioSource>().PlayOneShot(clicksound);
				Status = "help";
			}
			// The "Selected" texture marks the current mode. Pressing the already selected side
			// rewrites and saves the same value.
			if (PlayerPrefs.GetString("TurnControl") == "steering")
			{
				if (GUI.Button(new Rect(Screen.width * 0.05f, Screen.height * 0.4f, Screen.width * 0.4f, Screen.height * 0.4f), controlSimpleSelected, guiSkin.customStyles[0]))
				{
					GetComponent<AudioSource>().PlayOneShot(clicksound);
					PlayerPrefs.SetString("TurnControl", "steering");
					PlayerPrefs.Save();
				}
				if (GUI.Button(new Rect(Screen.width * 0.5f, Screen.height * 0.4f, Screen.width * 0.4f, Screen.height * 0.4f), controlTilt, guiSkin.customStyles[0]))
				{
					GetComponent<AudioSource>().PlayOneShot(clicksound);
					PlayerPrefs.SetString("TurnControl", "accelometer");
					PlayerPrefs.Save();
				}
			}
			else
			{
				if (GUI.Button(new Rect(Screen.width * 0.05f, Screen.height * 0.4f, Screen.width * 0.4f, Screen.height * 0.4f), controlSimple, guiSkin.customStyles[0]))
				{
					GetComponent<AudioSource>().PlayOneShot(clicksound);
					PlayerPrefs.SetString("TurnControl", "steering");
					PlayerPrefs.Save();
				}
				if (GUI.Button(new Rect(Screen.width * 0.5f, Screen.height * 0.4f, Screen.width * 0.4f, Screen.height * 0.4f), controlTiltSelected, guiSkin.customStyles[0]))
				{
					GetComponent<AudioSource>().PlayOneShot(clicksound);
					PlayerPrefs.SetString("TurnControl", "accelometer");
					PlayerPrefs.Save();
				}
			}
		}
		if (Status == "help")
		{
			// The help background covers the whole screen, and only the back button is drawn over
			// it.
			GUI.DrawTexture(new Rect(Screen.width * 0f, Screen.height * 0f, Screen.width, Screen.height), HelpBG);
			if (GUI.Button(new Rect(Screen.width * 0.04f, Screen.height * 0.87f, Screen.width * 0.125f, Screen.height * 0.125f), texBack, guiSkin.customStyles[0]))
			{
				GetComponent<AudioSource>().PlayOneShot(clicksound);
				Status = "control";
			}
		}
		if (Status == "exit")
		{
			GUI.DrawTexture(new Rect(Screen.width * 0.2f, Screen.height * 0.2f, Screen.width * 0.6f, Screen.height * 0.6f), ExitDialog);
			// Status returns to "loading" before Quit is called. Because ProgressDone stays set,
			// OnGUI will not move to the main menu from there by itself.
			if (GUI.Button(new Rect(Screen.width * 0.3f, Screen.height * 0.45f, Screen.width * 0.125f, Screen.width * 0.125f), string.Empty, guiSkin.customStyles[7]))
			{
				GetComponent<AudioSource>().PlayOneShot(clicksound);
				Status = "loading";
				Application.Quit();
			}
			// Cancel closes the dialog and returns to the main menu.
			if (GUI.Button(new Rect(Screen.width * 0.57f, Screen.height * 0.45f, Screen.width * 0.125f, Screen.width * 0.125f), string.Empty, guiSkin.customStyles[8]))
			{
				GetComponent<AudioSource>().PlayOneShot(clicksound);
				Status = "mainmenu";
			}
		}
	}

	public System.Collections.IEnumerator showLoading()
	{
		// The indicator style must be set before StartActivityIndicator for it to take effect.
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
		Handheld.StartActivityIndicator();
		// The activity indicator stays up for three seconds. Level selection loads after that, since
		// loading it destroys this object and would end the coroutine first.
		yield return new WaitForSeconds(3f);
		Handheld.StopActivityIndicator();
		Application.LoadLevel("levelselection");
	}

	public void Main()
	{
	}
}
