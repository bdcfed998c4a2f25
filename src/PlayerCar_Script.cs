/*
 * Runs one level of a timed game for the player car: a per-level countdown, food pickup counts,
 * damaging hits, and a HUD with pause, game-over and win dialogs drawn in OnGUI. Start picks the
 * countdown from the stored level number and loads sounds and textures; Update reads speed and the
 * Escape pause; OnGUI recomputes the remaining time on every call and ends the game at zero. The
 * trigger and collision coroutines set the win state, raise pickup counts and spend chances.
 * Pause, game over and win freeze the game by invoking TimeScaleToZero after a delay, and each
 * dialog button cancels that invoke and restores timeScale 1.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


[Serializable]
public class PlayerCar_Script : MonoBehaviour
{
	/// <summary>
	/// Rigidbody speed truncated to whole units; the HUD shows it doubled as Km/h, so 12.7 becomes
	/// 12 and displays 24 Km/h.
	/// </summary>
	private int CurrentSpeed;
	
	/// <summary>
	/// Stays true until the food counts are added to the saved totals, so the add happens once
	/// although OnGUI runs many times while a result dialog is up.
	/// </summary>
	private bool UpdateFoodItem = true;
	
	private bool foodHidden = true;
	
	private AudioClip picksound;
	
	private AudioClip cardamagesound;
	
	private AudioClip TimeAlert;

	//----Variables for timer-----

	private float countDownSeconds;

	private float displayMinutes;

	private float displaySeconds;

	/// <summary>
	/// Seconds counted by the timer: from startTime normally, but only from the last Update once
	/// gameOverCounter is nonzero.
	/// </summary>
	private float guiTime;

	private float startTime;

	private float restSeconds;

	private float roundedRestSeconds;

	private float roundedRestSecond;

	/// <summary>
	/// Time.time at the end of each Update; after a game over, guiTime is measured from it, so
	/// restSeconds climbs back near the full countdown.
	/// </summary>
	private float lastUpdateTime;

	/// <summary>
	/// Time.time when the current pause began; read by the first pause-dialog button, which resumes
	/// play.
	/// </summary>
	private float PauseStart;
	
	private float PauseTotal;
	
	public GUISkin mySkin;
	
	//--------------------Game Logic------------------
	
	private bool isPause;
	
	private bool gameOver;
	
	private bool gameWin;
	
	private int gameOverCounter;
	
	private int Pizza;
	
	private int IceCream;
	
	private int Donut;
	
	/// <summary>
	/// Hits left before game over; starts at 5, and style 8 shows a texture named after the current
	/// count, from 5 down to 0.
	/// </summary>
	private int chance = 5;

	/// <summary>
	/// Time of the last counted hit; set in Start, so hits in the first 3 seconds of a level are
	/// also ignored.
	/// </summary>
	private float lastTime;

	/// <summary>
	/// Hidden in Start and shown once the countdown has run about 8 seconds.
	/// </summary>
	public GameObject[] pizzaa;
	
	private int LevelNumber;
	
	/// <summary>
	/// Seconds since the tick sound last played; reset to 0 on each tick so the last-5-seconds
	/// alert sounds about once per second.
	/// </summary>
	private double time;
	
	private double deltatime;
	
	private Texture2D DialogboxBG;
	
	private bool once = true;

	public virtual void Awake()
	{
		startTime = Time.time;

		// Any stored value other than the exact string True, or no value at all, starts the level
		// with all audio paused.
		if (PlayerPrefs.GetString("MusicOn") == "True") AudioListener.pause = false;
		else AudioListener.pause = true;
	}

	public virtual void Start()
	{
		PlayerPrefs.SetInt("pauseads", 0);
		PlayerPrefs.SetInt("ads_go_gc", 0);

		PlayerPrefs.Save();
		LevelNumber = PlayerPrefs.GetInt("levelNo");

		// Countdown length in seconds per level; a level number outside 1 to 6 leaves it at 0.
		if (LevelNumber == 1)
			countDownSeconds = 90;

		else if (LevelNumber == 2)
			countDownSeconds = 80;

		else if (LevelNumber == 3)
			countDownSeconds = 70;
		else if (LevelNumber == 4)
			countDownSeconds = 90;
		else if (LevelNumber == 5)
			countDownSeconds = 90;
		else if (LevelNumber == 6)
			countDownSeconds = 300;
		for (int i = 0; i < pizzaa.Length; i++)
			pizzaa[i].SetActive(false);
		DialogboxBG = (Texture2D)Resources.Load("dialogboxbg");

		//----game sounds-----

		picksound = (AudioClip)Resources.Load("coin");

		cardamagesound = (AudioClip)Resources.Load("Crash");

		TimeAlert = (AudioClip)Resources.Load("TickTock");

		

		// Style 8 is the chance indicator; it starts on texture 5 to match the initial chance
		// value.
		mySkin.customStyles[8].normal.background = (Texture2D)Resources.Load("5");

		mySkin.customStyles[0].fontSize = GetFontSize(28);

		mySkin.customStyles[1].fontSize = GetFontSize(28);

		
		mySkin.customStyles[7].fontSize = GetFontSize(28);

		mySkin.customStyles[10].fontSize = GetFontSize(30);

		startTime = Time.time;
		lastTime = Time.time;
	}

	public virtual void TimeScaleToZero()
	{
		Time.timeScale = 0;

	}
	
	public virtual void Update()
	{
		time += Time.deltaTime;

		CurrentSpeed = (int)GetComponent<Rigidbody>().velocity.magnitude;

		// Escape pauses the same way as the Pause button; the timeScale freeze waits one second,
		// and resuming cancels it if it has not yet fired.
		if (Input.GetKeyUp(KeyCode.Escape) && !isPause && !gameOver && !gameWin)

		{
			AudioListener.pause = true;

			isPause = true;
			PlayerPrefs.SetInt("pauseads", 1);
			PlayerPrefs.Save();

			// call TimeScaleToZero() function after 1 second
			Invoke("TimeScaleToZero", 1);

			PauseStart = Time.time;
		}

		lastUpdateTime = Time.time;

	}

	public virtual void OnGUI()
	{
		if (gameOverCounter == 0)

			guiTime = Time.time - startTime;

		else

			guiTime = Time.time - lastUpdateTime;

		// GUI.Button is called before the state checks, so the button is always drawn and handled,
		// but a click while paused or after the game ends does nothing.
		if (GUI.Button(new Rect(Screen.width*0.83f, Screen.height*0.01f, Screen.height*0.25f, Screen.height*0.083f),"Pause ",mySkin.customStyles[1]) && !isPause && !gameOver && !gameWin)

		{
			AudioListener.pause = true;



			PlayerPrefs.SetInt("pauseads", 1);
			PlayerPrefs.Save();



			Invoke("TimeScaleToZero", 1);


			isPause = true;



			PauseStart = Time.time;
		}

		GUI.skin = mySkin;

		GUI.Label(new Rect(Screen.width *0.01f, Screen.height*0.01f, Screen.height*0.25f, Screen.height*0.25f), string.Empty,mySkin.customStyles[9]);

		GUI.Label(new Rect(Screen.width *0.08f, Screen.height*0.0365f, Screen.width*0.1f, Screen.height*0.1f),string.Empty+Pizza,mySkin.customStyles[7]);

		GUI.Label(new Rect(Screen.width *0.08f, Screen.height*0.115f, Screen.width*0.1f, Screen.height*0.1f),string.Empty+Donut,mySkin.customStyles[7]);

		GUI.Label(new Rect(Screen.width *0.08f, Screen.height*0.195f, Screen.width*1f, Screen.width*1f),string.Empty+IceCream,mySkin.customStyles[7]);   


		GUI.Label(new Rect(Screen.width*0.83f, Screen.height*0.09f, Screen.height*0.25f, Screen.height*0.083f), string.Empty,mySkin.customStyles[8]); 


		// Shown as two-digit minutes and seconds, so 65 seconds left reads 01:05.
		GUI.Label(new Rect(Screen.width*0.83f, Screen.height*0.17f, Screen.height*0.25f, Screen.height*0.083f), string.Format("{0:00}:{1:00}", displayMinutes, displaySeconds),mySkin.customStyles[0]); 


		GUI.Label(new Rect(Screen.width * 0.33f , Screen.height * 0.88f ,  Screen.width*0.15f , Screen.height*0.11f), "Level "+LevelNumber ,mySkin.customStyles[10]);

		GUI.Label(new Rect(Screen.width * 0.525f , Screen.height * 0.88f ,  Screen.width*0.15f , Screen.height*0.11f),(CurrentSpeed*2) + " Km/h" ,mySkin.customStyles[10]);


		if (isPause)

		{
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), DialogboxBG);

			GUI.Label(new Rect(Screen.width* 0.03f, Screen.height* 0.2f, Screen.width* 0.45f, Screen.height*0.6f), string.Empty,mySkin.customStyles[2]);

			// The first pause-dialog button resumes: it unpauses audio and time, cancels a freeze
			// still pending, and folds the pause length into PauseTotal.
			if (GUI.Button(new Rect(Screen.width * 0.08f, Screen.height* 0.5f , Screen.height*0.17f,Screen.height* 0.17f),string.Empty,mySkin.customStyles[3]))

			{
				AudioListener.pause = false;

				isPause = false;

				CancelInvoke("TimeScaleToZero");

				Time.timeScale = 1;

				// PauseTotal adds up the time spent paused and is added back into restSeconds.
				// Time.time stops once timeScale is 0, so each pause adds only about the 1 s
				// before the freeze.
				PauseTotal = Time.time - PauseStart + PauseTotal;

				PlayerPrefs.SetInt("hideMediumBannerAndInilize", 1);
				PlayerPrefs.Save();
			}

			if (GUI.Button(new Rect(Screen.width * 0.2f, Screen.height* 0.5f , Screen.height*0.17f,Screen.height* 0.17f),string.Empty,mySkin.customStyles[4]))

			{		
				AudioListener.pause = false;

				isPause = false;

				CancelInvoke("TimeScaleToZero");

				Time.timeScale = 1;

				PlayerPrefs.SetInt("hideMediumBanner", 1);
				PlayerPrefs.Save();

				// Reloading the scene creates this component anew, so every field starts fresh.
				Application.LoadLevel(Application.loadedLevel);
			}

			if (GUI.Button(new Rect(Screen.width * 0.32f, Screen.height* 0.5f , Screen.height*0.17f,Screen.height* 0.17f),string.Empty,mySkin.customStyles[5]))

			{	
				AudioListener.pause = false;

				isPause = false;

				CancelInvoke("TimeScaleToZero");
				
				Time.timeScale = 1;

				PlayerPrefs.SetInt("hideMediumBanner", 1);
				PlayerPrefs.Save();

				Application.LoadLevel("mainmenu");
			}
		}
  
		if (gameOver)

		{

			isPause = false;

			if (UpdateFoodItem)

			{

				PlayerPrefs.SetInt("Pizza", PlayerPrefs.GetInt("Pizza")+Pizza);

				PlayerPrefs.SetInt("Donut", PlayerPrefs.GetInt("Donut")+Donut);

				PlayerPrefs.SetInt("IceCream", PlayerPrefs.GetInt("IceCream")+IceCream);

				UpdateFoodItem = false;
			}
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), DialogboxBG);

			GUI.Label(new Rect(Screen.width* 0.03f, Screen.height* 0.2f, Screen.width* 0.45f, Screen.height*0.6f), string.Empty,mySkin.customStyles[6]);

			if (GUI.Button(new Rect(Screen.width * 0.12f, Screen.height* 0.5f , Screen.height*0.17f,Screen.height* 0.17f),string.Empty,mySkin.customStyles[4]))

			{
				gameOver = false;

				CancelInvoke("TimeScaleToZero");
				
				Time.timeScale = 1;

				PlayerPrefs.SetInt("hideMediumBanner", 1);
				PlayerPrefs.Save();
				Application.LoadLevel(Application.loadedLevel);
			}


			if (GUI.Button(new Rect(Screen.width * 0.28f, Screen.height* 0.5f , Screen.height*0.17f,Screen.height* 0.17f),string.Empty,mySkin.customStyles[5]))

			{		
				gameOver = false;

				CancelInvoke("TimeScaleToZero");
				
				Time.timeScale = 1;

				PlayerPrefs.SetInt("hideMediumBanner", 1);
				PlayerPrefs.Save();

				Application.LoadLevel("mainmenu");
			}
		}

		if (gameWin)

		{	

			isPause = false;

			if (UpdateFoodItem)

			{

				PlayerPrefs.SetInt("Pizza", PlayerPrefs.GetInt("Pizza")+Pizza);

				PlayerPrefs.SetInt("Donut", PlayerPrefs.GetInt("Donut")+Donut);

				PlayerPrefs.SetInt("IceCream", PlayerPrefs.GetInt("IceCream")+IceCream);

				UpdateFoodItem = false;
			}
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), DialogboxBG);

			GUI.Label(new Rect(Screen.width* 0.03f, Screen.height* 0.2f, Screen.width* 0.45f, Screen.height*0.6f), string.Empty,mySkin.customStyles[11]);

			if (GUI.Button(new Rect(Screen.width * 0.08f, Screen.height* 0.5f , Screen.height*0.17f,Screen.height* 0.17f),string.Empty,mySkin.customStyles[12]))

			{
				gameWin = false;

				int LevelNo = PlayerPrefs.GetInt("levelNo");

				if (LevelNo < 6)
					Application.LoadLevel("levelselection");
				else
					Application.LoadLevel("mainmenu");

				CancelInvoke("TimeScaleToZero");
				
				Time.timeScale = 1;

				PlayerPrefs.SetInt("hideMediumBanner", 1);
				PlayerPrefs.Save();
			}


			if (GUI.Button(new Rect(Screen.width * 0.2f, Screen.height* 0.5f , Screen.height*0.17f,Screen.height* 0.17f),string.Empty,mySkin.customStyles[4]))

			{		
				gameWin = false;

				CancelInvoke("TimeScaleToZero");
				
				Time.timeScale = 1;

				PlayerPrefs.SetInt("hideMediumBanner", 1);
				PlayerPrefs.Save();

				Application.LoadLevel(Application.loadedLevel);
			}

			if (GUI.Button(new Rect(Screen.width * 0.32f, Screen.height* 0.5f , Screen.height*0.17f,Screen.height* 0.17f),string.Empty,mySkin.customStyles[5]))

			{		
				gameWin = false;

				CancelInvoke("TimeScaleToZero");
				
				Time.timeScale = 1;

				PlayerPrefs.SetInt("hideMediumBanner", 1);
				PlayerPrefs.Save();

				Application.LoadLevel("mainmenu");
			}
		}

		//--------------Countdown Timer--------------

		restSeconds = countDownSeconds - guiTime + PauseTotal;


		// Remaining time is countdown minus elapsed plus paused time, rounded up: countdown 80,
		// 30.2 s elapsed and 1 s of pauses give 50.8, shown as 51.
		roundedRestSeconds = Mathf.CeilToInt(restSeconds);

		if (roundedRestSeconds > 0 && !isPause && !gameOver && !gameWin)
		{

			displaySeconds = roundedRestSeconds % 60;

			displayMinutes = Mathf.FloorToInt(roundedRestSeconds  / 60);

		}

		if (roundedRestSeconds >= 1 && roundedRestSeconds <= 5 && time > 1f && !isPause)
		{
			GetComponent<AudioSource>().PlayOneShot(TimeAlert);
			time = 0;

		}

		else if (roundedRestSeconds == 0 && !isPause && !gameWin)

		{
			// Rounding up makes any remainder above -1 and up to 0 count as zero, which ends the
			// game; gameOverCounter then makes guiTime measure only from the last Update.
			gameOver = true;
			PlayerPrefs.SetInt("ads_go_gc", 1);
			PlayerPrefs.Save();

			gameOverCounter++;

			displaySeconds = 0;

			displayMinutes = 0;
			
			Invoke("TimeScaleToZero", 1);

		}

		// Exact match on the rounded value: level 1's 90 s countdown shows the food when 82 s
		// remain.
		if (roundedRestSeconds == (countDownSeconds - 8) && foodHidden)
		{
			for (int i = 0; i < pizzaa.Length; i++)
				pizzaa[i].SetActive(true);
			foodHidden = false;
		}

	}

	/// <summary>
	/// Runs as a coroutine: a WinPoint hit waits 0.6 s before setting the win state, and the freeze
	/// follows 1 s after that.
	/// </summary>
	public virtual IEnumerator OnTriggerEnter(Collider other)
	{

		if (other.gameObject.name == "WinPoint")
		{
			yield return new WaitForSeconds(0.6f);
			gameWin = true;

			Invoke("TimeScaleToZero", 1);

			if (once)
			{

				PlayerPrefs.SetInt("ads_go_gc", 1);
				PlayerPrefs.Save();
				once = false;
				// The next level unlocks only when the stored highest level equals the one just
				// won, so replaying an earlier level changes nothing and level 6 unlocks no
				// further level.
				if (PlayerPrefs.GetInt("HighestLevelAchieved") == 1 && LevelNumber == 1)
					PlayerPrefs.SetInt("HighestLevelAchieved", 2);
				else if (PlayerPrefs.GetInt("HighestLevelAchieved") == 2 && LevelNumber == 2)
					PlayerPrefs.SetInt("HighestLevelAchieved", 3);
				else if (PlayerPrefs.GetInt("HighestLevelAchieved") == 3 && LevelNumber == 3)
					PlayerPrefs.SetInt("HighestLevelAchieved", 4);
				else if (PlayerPrefs.GetInt("HighestLevelAchieved") == 4 && LevelNumber == 4)
					PlayerPrefs.SetInt("HighestLevelAchieved", 5);
				else if (PlayerPrefs.GetInt("HighestLevelAchieved") == 5 && LevelNumber == 5)
					PlayerPrefs.SetInt("HighestLevelAchieved", 6);
			}
		}

		// Deactivating the pickup keeps it from being counted again; the tag strings must match
		// the scene's tags exactly.
		if (other.gameObject.tag == "PizzaCollider")

		{

			other.gameObject.SetActive(false);

			GetComponent<AudioSource>().PlayOneShot(picksound);

			Pizza ++;

		}

		else if (other.gameObject.tag == "DonetCollider")

		{

			other.gameObject.SetActive(false);

			GetComponent<AudioSource>().PlayOneShot(picksound);

			Donut ++;

		}

		else if (other.gameObject.tag == "IceCreamCollider")

		{

			other.gameObject.SetActive(false);

			GetComponent<AudioSource>().PlayOneShot(picksound);

			IceCream ++;

		}

	}

	public virtual IEnumerator OnCollisionEnter(Collision other)
	{

		if (other.gameObject.tag == "Colliders" && !gameWin)
		{
			float timeDiff = Time.time - lastTime;
			// Hits less than 3 seconds after the last counted one are ignored, so one crash cannot
			// take several chances.
			if (timeDiff >= 3)
			{
				lastTime = Time.time;
				chance--;

				Handheld.Vibrate();

				GetComponent<AudioSource>().PlayOneShot(cardamagesound);


				if (chance == 5)
					mySkin.customStyles[8].normal.background = (Texture2D)Resources.Load("5");
				else if (chance == 4)
					mySkin.customStyles[8].normal.background = (Texture2D)Resources.Load("4");
				else if (chance == 3)
					mySkin.customStyles[8].normal.background = (Texture2D)Resources.Load("3");
				else if (chance == 2)
					mySkin.customStyles[8].normal.background = (Texture2D)Resources.Load("2");
				else if (chance == 1)
					mySkin.customStyles[8].normal.background = (Texture2D)Resources.Load("1");

				// Reaching 0 chances ends the game, with a shorter 0.3 s delay before the freeze.
				if (chance < 1)
				{

					mySkin.customStyles[8].normal.background = (Texture2D)Resources.Load("0");
					gameOver = true;
					PlayerPrefs.SetInt("ads_go_gc", 1);
					PlayerPrefs.Save();

					gameOverCounter++;

					Invoke("TimeScaleToZero", 0.3f);

				}
				yield return new WaitForSeconds(1f);
			}
			

		}

	}
	
	 virtual public int GetFontSize(int Ratio)
	{

		// Integer division of the shorter screen side: 1920 by 1080 with ratio 28 gives 1080 / 28
		// = 38.
		return Mathf.Min(Screen.width, Screen.height) / Ratio;

	}

}
