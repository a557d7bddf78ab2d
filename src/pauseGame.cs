/*
 * Draws the in-game IMGUI screens and switches between them using static flags held by other
 * classes. Update flips the pause flag p on Escape and shows or hides ads depending on whether a
 * menu is up. OnGUI then draws the first screen whose condition holds, in this order: level
 * cleared (level_b false), objective, pause, wolf attack, and finally the in-play HUD. Menu
 * screens mute audio, and the cleared and pause screens also stop time by setting Time.timeScale
 * to 0. Their buttons set timeScale back to 1, unmute when sound is on, and most of them zero
 * score and cash before loading a scene. Load raises the loading flag and starts the handheld
 * activity indicator before a scene change.
 */
using UnityEngine;

public class pauseGame : MonoBehaviour {
	float SW = Screen.width;
	float SH;
	public Texture2D btnPause, btnResume, btnRestart, btnMenu, gameover;
	public GameObject animal;
	public int level=1;
	public AudioClip sound;
	public GUISkin guiSkin;
	public Texture GameOver,pausetex,clearLevel,texture;
	/// <summary>
	/// Pause flag shared at class level. Update toggles it on Escape, and OnGUI draws the pause
	/// screen while it is set.
	/// </summary>
	public static bool p=false;
	public Texture2D shoot, zoom;
	public AudioClip btn_sound,howl, goat_sound, Wolf_sound;
	public int wolfFirstSound, GoatFirstSound;
	public Texture[] Objectives;
	public static bool loading;
	public GameObject pauseBtn;
	/// <summary>
	/// Limits the interstitial to one showing for each time a menu opens.
	/// </summary>
	bool interstitialShown=false;


	// Use this for initialization
	void Start ()
	{
		// Static fields keep their values across scene loads, so each level start clears the pause
		// and loading flags left over from the previous scene.
		p = false;
		loading = false;
		// All GUI rects are fractions of these cached sizes. On a 1280x720 screen, for example,
		// the middle button at SW*0.43 starts at x≈550.
		SH = Screen.height;
		SW = Screen.width;
		// Publishes this scene's level number, which the objective screen and the next-level
		// button both read.
		UILevelSelection.levelNav = level;
		if (!StartScript.Dearsound){
			AudioListener.volume=0;
		}else {
		AudioListener.volume=1;
		}
	}

	// Update is called once per frame
	void Update () {
		// Ads show whenever any menu is up; interstitialShown limits the interstitial to once per
		// menu opening and is cleared when play resumes.
		if (!AttackerMovement.level_b || p || TargetMovement.WolfAttack) {
			AdsManager.ShowBanner ();
			// The flag is set just before it is tested, so the check that follows depends only on
			// interstitialShown.
			AdsManager.showAdmobInsterstitial = true;
			if (!interstitialShown && AdsManager.showAdmobInsterstitial) {
				AdsManager.ShowAdmobInterstitial ();
				interstitialShown = true;
			}
		} else {
			interstitialShown = false;
			AdsManager.showAdmobInsterstitial = false;
			AdsManager.HideBanner();
		}
	
		if (Input.GetKeyDown (KeyCode.Escape)) {
			// Escape is ignored during the goat death animation, after the level is cleared and
			// while the objective is shown.
			if (!TargetMovement.GoatDeathAnimation && AttackerMovement.level_b && !AttackerMovement.showObjective) {
				p = !p;
				// Unpausing restores normal time and reapplies the sound setting. Pausing only
				// mutes here; OnGUI's pause branch stops time on its next pass.
				if (!p && Time.timeScale != 1) {
					Time.timeScale = 1;
					if (StartScript.Dearsound) {
						AudioListener.volume = 1;
					}
				} else {
					AudioListener.volume = 0;
				}
			}
		}
		
	}
	


	void OnGUI()
	{
		GUI.skin = guiSkin;
		// At normal speed the physics step is put back to 0.02, undoing any scaled step.
		if (Time.timeScale == 1 && Time.fixedDeltaTime != 0.02f)
			Time.fixedDeltaTime = 0.02f;
		// level_b false means the level-cleared screen. Because it is checked first, it takes
		// priority over the objective, pause and wolf-attack screens.
		if (!AttackerMovement.level_b) {
			AudioListener.volume=0;
			pauseBtn.SetActive (false);
			Time.timeScale = 0;
			GUI.DrawTexture (new Rect (0, 0, SW, SH), texture);
			GUI.DrawTexture (new Rect (SW * 0.1f, SH * 0.15f, SW * 0.8f, SH * 0.7f), clearLevel);

			// Replay reloads the current scene after clearing the statics that would otherwise
			// carry over.
			if (GUI.Button (new Rect (SW * 0.20f, SH * 0.45f, SW * 0.15f, SH * 0.23f), "", guiSkin.customStyles [6])) {
				if (StartScript.Dearsound) {
					AudioListener.volume=1;
					audio.PlayOneShot(btn_sound);
				}
				Time.timeScale = 1;
				AttackerMovement.level_b = true;
				p = false;
				loading = false;
				AttackerMovement.score = 0;
				AttackerMovement.cash = 0;
				Application.LoadLevel (Application.loadedLevel);
			}

			// Loads scene 0 with StartScript.showLevels set.
			if (GUI.Button (new Rect (SW * 0.43f, SH * 0.45f, SW * 0.15f, SH * 0.23f), "", guiSkin.customStyles [1])) {
				if (StartScript.Dearsound) {
					AudioListener.volume=1;
					audio.PlayOneShot(btn_sound);
				}
				AttackerMovement.score = 0;
				AttackerMovement.cash = 0;
				Time.timeScale=1;
				p = false;
				Load();
				StartScript.showLevels=true;
				Application.LoadLevel (0);
				
			}


			// Each cash-and-level pair chooses the scene to load and stores "True" under a key
			// built from missionKey and the level number. For example, cash 200 on level 2 stores
			// key 2 and loads scene 3. Cash is zeroed inside each branch, so the later checks fail
			// during the same click. If no pair matches, the click only resumes time and sets
			// level_b.
			if (GUI.Button (new Rect (SW * 0.66f, SH * 0.45f, SW * 0.15f, SH * 0.23f), "", guiSkin.customStyles [7])) {
				if (StartScript.Dearsound) {
					AudioListener.volume=1;
					audio.PlayOneShot(btn_sound);
				}
				Time.timeScale=1;
				AttackerMovement.level_b=true;
				if (AttackerMovement.cash == 100 && UILevelSelection.levelNav == 1) {
					AttackerMovement.score = 0;
					AttackerMovement.cash = 0;
				
					Load ();
					PlayerPrefs.SetString (UILevelSelection.missionKey + 1, "True");
					Application.LoadLevel (2);
					// LoadLevel does not abort the method, so levelNav is still updated in this
					// frame.
					UILevelSelection.levelNav = 2;
				} if (AttackerMovement.cash == 200 && UILevelSelection.levelNav == 2) {
					AttackerMovement.score = 0;
					AttackerMovement.cash = 0;
					
					Load ();
					PlayerPrefs.SetString (UILevelSelection.missionKey + 2, "True");
					Application.LoadLevel (3);
					UILevelSelection.levelNav = 3;
				}  if (AttackerMovement.cash == 200 && UILevelSelection.levelNav == 3) {
					AttackerMovement.score = 0;
					AttackerMovement.cash = 0;
					
					Load ();
					PlayerPrefs.SetString (UILevelSelection.missionKey + 3, "True");
					UILevelSelection.levelNav = 4;
					Application.LoadLevel (4);
				} if (AttackerMovement.cash == 300 && UILevelSelection.levelNav == 4) {
					AttackerMovement.score = 0;
					AttackerMovement.cash = 0;
					
					Load ();
					PlayerPrefs.SetString (UILevelSelection.missionKey + 4, "True");
					Application.LoadLevel (5);
					UILevelSelection.levelNav = 5;
				} if (AttackerMovement.cash == 300 && UILevelSelection.levelNav == 5) {
					AttackerMovement.score = 0;
					AttackerMovement.cash = 0;
				
					Load ();
					PlayerPrefs.SetString (UILevelSelection.missionKey + 5, "True");
					Application.LoadLevel (6);
					UILevelSelection.levelNav = 6;
				} 
			}
		}
		 else  if (AttackerMovement.showObjective){
			pauseBtn.SetActive(false);
			if(UILevelSelection.levelNav==1){
				GUI.DrawTexture(new Rect(SW*0.25f,SH*0.3f,SW*0.5f,SH*0.4f),Objectives[0]);
			}else if(UILevelSelection.levelNav==2){
				GUI.DrawTexture(new Rect(SW*0.25f,SH*0.3f,SW*0.5f,SH*0.4f),Objectives[1]);
			}else if(UILevelSelection.levelNav==3){
				GUI.DrawTexture(new Rect(SW*0.25f,SH*0.3f,SW*0.5f,SH*0.4f),Objectives[2]);
			}else if(UILevelSelection.levelNav==4){
				GUI.DrawTexture(new Rect(SW*0.25f,SH*0.3f,SW*0.5f,SH*0.4f),Objectives[3]);
			}else if(UILevelSelection.levelNav==5){
				GUI.DrawTexture(new Rect(SW*0.25f,SH*0.3f,SW*0.5f,SH*0.4f),Objectives[4]);
			}else if(UILevelSelection.levelNav==6){
				GUI.DrawTexture(new Rect(SW*0.25f,SH*0.3f,SW*0.5f,SH*0.4f),Objectives[5]);
			}
		}
	    else if (p) {

			// While paused, the mute and time stop are reapplied on every GUI pass.
			AudioListener.volume=0;
				pauseBtn.SetActive (false);
				Time.timeScale = 0;
			
				GUI.DrawTexture (new Rect (0, 0, SW, SH), texture);
				GUI.DrawTexture (new Rect (SW * 0.1f, SH * 0.15f, SW * 0.8f, SH * 0.7f), pausetex);
				if (GUI.Button (new Rect (SW * 0.20f, SH * 0.45f, SW * 0.15f, SH * 0.23f), "", guiSkin.customStyles [2])) {
					if (StartScript.Dearsound) {
						AudioListener.volume=1;
						audio.PlayOneShot(btn_sound);
					}
					AttackerMovement.score = 0;
					AttackerMovement.cash = 0;
					Time.timeScale = 1;
					// With timeScale at 1 this gives 0.02.
					Time.fixedDeltaTime = 0.02f * Time.timeScale;
					Application.LoadLevel (Application.loadedLevel);
					p = false;
				}

				if (GUI.Button (new Rect (SW * 0.43f, SH * 0.45f, SW * 0.15f, SH * 0.23f), "", guiSkin.customStyles [1])) {
					if (StartScript.Dearsound) {
						AudioListener.volume=1;
						audio.PlayOneShot(btn_sound);
					}
					AttackerMovement.score = 0;
					AttackerMovement.cash = 0;
					Load();
					StartScript.showLevels=true;
					Application.LoadLevel (0);
					Time.timeScale=1;
					p = false;
				
				}


				// Resume only clears p, so the next pass falls through to the HUD branch.
				if (GUI.Button (new Rect (SW * 0.66f, SH * 0.45f, SW * 0.15f, SH * 0.23f), "", guiSkin.customStyles [3])) {
					if (StartScript.Dearsound) {
						AudioListener.volume=1;
						audio.PlayOneShot(btn_sound);
					}
					Time.timeScale = 1;
					p = false;
				} 
		}

		
		else if (TargetMovement.WolfAttack) {
			// The game-over screen mutes audio but leaves timeScale unchanged.
			AudioListener.volume=0;
			pauseBtn.SetActive (false);
			GUI.DrawTexture (new Rect (0, 0, SW, SH), texture);
			GUI.DrawTexture (new Rect (SW * 0.1f, SH * 0.15f, SW * 0.8f, SH * 0.7f), GameOver);
			if (GUI.Button (new Rect (SW * 0.25f, SH * 0.45f, SW * 0.15f, SH * 0.23f), "", guiSkin.customStyles [5])) {
				if (StartScript.Dearsound) {
					AudioListener.volume=1;
					audio.PlayOneShot(btn_sound);
				}
				AttackerMovement.score = 0;
				AttackerMovement.cash = 0;
				TargetMovement.gameOver = false;
				Time.timeScale = 1;
				StartScript.showLevels=true;
				Application.LoadLevel (0);
			}

			// Retry clears both wolf-attack flags so the reloaded scene does not open on this
			// screen again.
			if (GUI.Button (new Rect (SW * 0.6f, SH * 0.45f, SW * 0.15f, SH * 0.23f), "", guiSkin.customStyles [4])) {
				if (StartScript.Dearsound) {
					AudioListener.volume=1;
					audio.PlayOneShot(btn_sound);
				}
				AttackerMovement.score = 0;
				AttackerMovement.cash = 0;
				Time.timeScale = 1;
				Application.LoadLevel (Application.loadedLevel);
				TargetMovement.gameOver = false;
				TargetMovement.WolfAttack = false;
			} 
		} 
	 else {
			pauseBtn.SetActive (true);
			GUI.Button(new Rect(SW*0.8f,SH*0.7f,SW*0.15f,SW*0.15f),"",guiSkin.customStyles[15]);
			GUI.Button (new Rect (SW * 0.85f, SH * 0.4f, SW * 0.15f, SH * 0.23f),zoom, "");
			// Screen.width/1.16 places the button at about 0.862 of the width, for example x≈1103
			// on a 1280-wide screen. A press sets p, so the pause screen appears on the next pass.
			if (GUI.Button (new Rect (Screen.width/1.16f,Screen.height/20f , Screen.width * 0.15f, Screen.height * 0.15f),btnPause, ""))
			   {
				if (StartScript.Dearsound) {
					AudioListener.volume=1;
					audio.PlayOneShot (btn_sound);
				}
				p=true;
			}
		}
	}


	/// <summary>
	/// Marks a scene change as in progress and shows the large handheld spinner.
	/// </summary>
	void  Load(){
		loading=true;
		Handheld.SetActivityIndicatorStyle (AndroidActivityIndicatorStyle.Large);
		Handheld.StartActivityIndicator ();
	}
	/// <summary>
	/// Restarts time and clears showObjective, so OnGUI moves on to the later branches.
	/// </summary>
	void hideObjectives(){
		Time.timeScale = 1;
		AttackerMovement.showObjective=false;
	}

}
