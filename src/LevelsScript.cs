/*
 * A level-select screen drawn with immediate-mode GUI. Start captures the screen size, loads style
 * textures from Resources and reads the saved highest level. OnGUI draws the background, the back
 * button and six level buttons, and locks any level above the highest one. Clicking an unlocked
 * level sets isLoading and levelNumber; Update then fills a progress bar each frame and, once it
 * passes 1, saves levelNo and loads scene index 1. Escape and the back button both save
 * hideMediumBanner and load the mainmenu scene.
 */
using UnityEngine;

[System.Serializable]
public class LevelsScript : MonoBehaviour {
	private int w;
	private int h;
	/// <summary>
	/// Level and lock sizes are fractions of screen width and height, so a 1280x720 screen gives
	/// level buttons of 128x129.6 pixels.
	/// </summary>
	private float mLevelWidth = 0.1f;
	private float mLevelHeight = 0.18f;
	private float mLockWidth = 0.04f;
	private float mLockHeight = 0.06f;
	public GUIStyle mLevelBgStyle;
	public GUIStyle mLevelsHeaderStyle;
	public GUIStyle mLevel1Style;
	public GUIStyle mBackButtonStyle;
	public GUIStyle mLockStyle;
	public GUIStyle mLockLevelStyle;

	AudioSource audioSource;
	private Texture2D mLoading;
	private bool isLoading = false;
	public Texture2D loadingText;
	public int highest_level_achieved;


	public AudioClip clicksound;
	public Texture2D tittle;
	public Texture2D progressBarEmpty;
	public Texture2D progressBarFull;

	private float progress;
	/// <summary>
	/// Bar geometry is taken from the screen size once, when the screen starts. On a
	/// 1280x720 screen pos is (64, 648) and size is (512, 36).
	/// </summary>
	private Vector2 pos;
	private Vector2 size;
	private bool ProgressDone=false;
	private int levelNumber;
	public virtual void Start () {
		// Both flags are reset to 0 each time this screen starts; clicking a level sets
		// "Intetial_ads" back to 1.
		PlayerPrefs.SetInt ("Intetial_ads", 0);
		PlayerPrefs.SetInt ("unlockAllLevel", 0);
		PlayerPrefs.Save (); 




		// Layout uses the size captured here, so later changes to the screen size are not picked
		// up.
		w = Screen.width;
		h = Screen.height;
		pos = new Vector2(w*0.05f, h*0.9f);
		size = new Vector2 (w*0.4f, h*0.05f);



//		MÚSICA
		if(PlayerPrefs.GetString("MusicOn")=="True") AudioListener.pause=false; else AudioListener.pause=true;


//		STYLES
		mLevelsHeaderStyle.normal.background = (Texture2D)Resources.Load ("ribbon");




		mLoading = (Texture2D)Resources.Load ("LOADING");

		mBackButtonStyle.normal.background = (Texture2D)Resources.Load ("back");

		mLevel1Style.normal.background = (Texture2D)Resources.Load ("Unlocked_level");
		mLevel1Style.hover.background = (Texture2D)Resources.Load ("unlocked_level_hover");
		mLevel1Style.fontSize = GetFontSize (25);
		mLevel1Style.fontStyle = FontStyle.Bold;
		mLevel1Style.alignment = TextAnchor.MiddleCenter;

		mLockLevelStyle.normal.background = (Texture2D)Resources.Load ("locked_level");
		mLockLevelStyle.fontSize = GetFontSize (18);
		mLockLevelStyle.fontStyle = FontStyle.Bold;
		mLockLevelStyle.alignment = TextAnchor.MiddleCenter;

		mLockStyle.normal.background = (Texture2D)Resources.Load ("lock");


		// A missing key reads as 0. In that case 1 is stored, but the field stays 0 for this run,
		// so levels 2 to 6 show locked either way. The else branch reads the same value again.
		highest_level_achieved = PlayerPrefs.GetInt ("HighestLevelAchieved");
		if (highest_level_achieved ==0)
			PlayerPrefs.SetInt ("HighestLevelAchieved", 1);
		else
			highest_level_achieved = PlayerPrefs.GetInt ("HighestLevelAchieved");


		clicksound = Resources.Load ("click") as AudioClip;
	}

	public virtual void Update(){
		if(Input.GetKeyDown(KeyCode.Escape)) {
			// The click sound plays through this GameObject's AudioSource component.
			GetComponent<AudioSource> ().PlayOneShot (clicksound);
			PlayerPrefs.SetInt ("hideMediumBanner", 1);
			PlayerPrefs.Save (); 
			Application.LoadLevel ("mainmenu");
		}

		// progress rises by 0.0045 per frame, so the bar needs 223 frames to pass 1. The time this
		// takes therefore depends on the frame rate.
		if(isLoading ==true)
		{
			if( progress <=1)
			{
				progress=progress+0.0045f;
			}
			// ProgressDone limits the save and scene load to one call, even if Update runs again
			// before the scene changes.
			if( progress > 1 && ProgressDone ==false)
			{
				ProgressDone =true;
				// levelNo is saved just before build index 1 is loaded, so that scene can read
				// which level was picked.
				PlayerPrefs.SetInt ("levelNo",levelNumber);
				PlayerPrefs.Save (); 
				Application.LoadLevel (1);
			}
		}
	}

	public virtual void OnGUI()
	{
		GUI.Box (new Rect (0, 0, w, h), "", mLevelBgStyle);

		GUI.Box (new Rect (w*0.03f, h*0.32f, w*0.43f, h*0.2f), "", mLevelsHeaderStyle);




		if (GUI.Button (new Rect (w*0.01f, h*0.01f, w*0.14f, h*0.12f), "", mBackButtonStyle)) {
			GetComponent<AudioSource> ().PlayOneShot (clicksound);
			PlayerPrefs.SetInt ("hideMediumBanner", 1);
			PlayerPrefs.Save (); 
			Application.LoadLevel ("mainmenu");

		}


		LevelsWithLocks ();

		// The overlay is drawn after the level buttons so that it covers them.
		if (isLoading) {
			GUI.Box (new Rect (0, 0, w, h), "", mLevelBgStyle);
			GUI.DrawTexture (new Rect (Screen.width*0.1f, Screen.height*0.8f, Screen.width*0.25f, Screen.height*0.07f), loadingText);
			GUI.DrawTexture (new Rect(pos.x, pos.y, size.x, size.y), progressBarEmpty);
			// Clamp01 keeps the fill inside the bar, because progress can end slightly above 1
			// (for example 1.0035).
			GUI.DrawTexture (new Rect(pos.x, pos.y, size.x*Mathf.Clamp01(progress), size.y), progressBarFull);


		}
	}

	/// <summary>
	/// Draws six levels in two rows of three, at 7%, 19% and 31% of the width and at 56% and 78% of
	/// the height. Level 1 is always a button. Level n is a button only when highest_level_achieved
	/// is at least n; otherwise it is a locked box with a lock icon placed 5% to the right and 11%
	/// lower.
	/// </summary>
	public virtual void LevelsWithLocks()
	{
		if (GUI.Button (new Rect (w*0.07f, h*0.56f, w*mLevelWidth, h*mLevelHeight), "1", mLevel1Style)) {
			GetComponent<AudioSource> ().PlayOneShot (clicksound);
			isLoading = true;
			PlayerPrefs.SetInt ("Intetial_ads", 1);
			PlayerPrefs.Save (); 
			levelNumber =1;
		}

		if (highest_level_achieved <2) {
			GUI.Box (new Rect (w*0.19f, h*0.56f, w*mLevelWidth, h*mLevelHeight), "2", mLockLevelStyle);
			GUI.Box (new Rect (w*0.24f, h*0.67f, w*mLockWidth, h*mLockHeight), "", mLockStyle);
		}
		else {
			if (GUI.Button (new Rect(w*0.19f, h*0.56f, w*mLevelWidth, h*mLevelHeight), "2", mLevel1Style) && highest_level_achieved >= 2) {

				GetComponent<AudioSource> ().PlayOneShot (clicksound);
				isLoading = true;
				PlayerPrefs.SetInt ("Intetial_ads", 1);
				PlayerPrefs.Save (); 
				levelNumber =2;
			}
		}

		if (highest_level_achieved <3) {
			GUI.Box (new Rect (w*0.31f, h*0.56f, w*mLevelWidth, h*mLevelHeight), "3", mLockLevelStyle);
			GUI.Box (new Rect(w*0.36f, h*0.67f, w*mLockWidth, h*mLockHeight), "", mLockStyle);
		}
		else {
			if (GUI.Button (new Rect(w*0.31f, h*0.56f, w*mLevelWidth, h*mLevelHeight), "3", mLevel1Style) && highest_level_achieved >= 3) {

				GetComponent<AudioSource> ().PlayOneShot (clicksound);
				isLoading = true;
				PlayerPrefs.SetInt ("Intetial_ads", 1);
				PlayerPrefs.Save (); 
				levelNumber =3;
			}
		}

		if (highest_level_achieved <4) {
			GUI.Box (new Rect (w*0.07f, h*0.78f, w*mLevelWidth, h*mLevelHeight), "4", mLockLevelStyle);
			GUI.Box (new Rect(w*0.12f, h*0.89f, w*mLockWidth, h*mLockHeight), "", mLockStyle);
		}
		else {
			if (GUI.Button (new Rect(w*0.07f, h*0.78f, w*mLevelWidth, h*mLevelHeight), "4", mLevel1Style) && highest_level_achieved >= 4) {

				GetComponent<AudioSource> ().PlayOneShot (clicksound);
				isLoading = true;
				PlayerPrefs.SetInt ("Intetial_ads", 1);
				PlayerPrefs.Save (); 
				levelNumber =4;
			}
		}

		if (highest_level_achieved <5) {
			GUI.Box (new Rect (w*0.19f, h*0.78f, w*mLevelWidth, h*mLevelHeight), "5", mLockLevelStyle);
			GUI.Box (new Rect(w*0.24f, h*0.89f, w*mLockWidth, h*mLockHeight), "", mLockStyle);
		}
		else {
			if (GUI.Button (new Rect(w*0.19f, h*0.78f, w*mLevelWidth, h*mLevelHeight), "5", mLevel1Style)  && highest_level_achieved >= 5) {

				GetComponent<AudioSource> ().PlayOneShot (clicksound);
				isLoading = true;
				PlayerPrefs.SetInt ("Intetial_ads", 1);
				PlayerPrefs.Save (); 
				levelNumber = 5;
			}
		}

		if (highest_level_achieved <6) {
			GUI.Box (new Rect (w*0.31f, h*0.78f, w*mLevelWidth, h*mLevelHeight), "6", mLockLevelStyle);
			GUI.Box (new Rect(w*0.36f, h*0.89f, w*mLockWidth, h*mLockHeight), "", mLockStyle);
		}
		else {
			if (GUI.Button (new Rect(w*0.31f, h*0.78f, w*mLevelWidth, h*mLevelHeight), "6", mLevel1Style)  && highest_level_achieved >= 6) {

				GetComponent<AudioSource> ().PlayOneShot (clicksound);
				isLoading = true;
				PlayerPrefs.SetInt ("Intetial_ads", 1);
				PlayerPrefs.Save (); 
				levelNumber =6;
			}
		}
	} 



    /// <summary>
    /// Integer division of the smaller screen side. On 1280x720, a Ratio of 25 gives 28 and a Ratio
    /// of 18 gives 40.
    /// </summary>
    public virtual int GetFontSize(int Ratio)
    {
        return Mathf.Min(Screen.width, Screen.height) / Ratio;
    }

}
