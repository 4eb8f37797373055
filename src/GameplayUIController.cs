/*
 * Drives the in-level HUD and its overlay panels (mission, pause, quit, level failed, level
 * cleared). Start freezes time, shows the level's mission text and wires every button to MyClick,
 * or to MyPress for the shoot button. Time.timeScale works as the shared pause flag: shooting,
 * zoom, the counter panel and music act only while time runs, each overlay sets it to 0 and hides
 * the action buttons, and the buttons that close an overlay set it back to 1. LevelFail and
 * LevelUP are public entry points; the first one called sets its flag, blocks the other, and shows
 * its panel three seconds later. Level progress is kept in the PlayerPrefs keys "LevelNumber" and
 * "LeveltoUnlock", which the level-end buttons change before loading scene 0 or 1.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class GameplayUIController : MonoBehaviour
{
	/// <summary>
	/// Counts calls to LeftEnemy from zero in each loaded scene; Update shows this number in the
	/// remaining-enemies label.
	/// </summary>
	int EnemiesLeft;
	AudioSource MainMenuMusic;
	public GameObject ShootButton;
	public GameObject ZoomButton;
	public GameObject PauseButton;
    public GameObject ChangeWeaponButton;
	public GameObject GameManager;
	playerPositionHoldar _GameManagerScript;
	public UISlider ScrollValue;
	public GameObject ZoomSlider;
	public bool LevelFailbool;
	public bool LevelUpBool;
	GunHanddle gunHanddle;
	FPSController FPSmotor;
	public GameObject PlayerObj;
	public Gun[] Guns;
	public bool Fire;
	public UILabel _levelfailAlert;
	//______________Missions UI_________________
	public GameObject MissionPanel;
	public UILabel MissionLabel;
	public GameObject OkButton;
	//______________Pause UI_________________
	public GameObject PausePanel;
	public GameObject Home_pause;
	public GameObject Resume_pause;
	public GameObject replay_pause;
	//______________LevelUp UI_________________
	public GameObject levelUpPanel;
	public GameObject Home_LevelUP;
	public GameObject Next_LevelUP;
	public GameObject Replay_LevelUP;
	//_________________Level Fail UI______________
	public GameObject levelFailPanel;
	public GameObject Home_LevelFail;
	public GameObject Retry_LevelFail;
	/// <summary>
	/// Holds the asynchronous load of scene 1 that Loadlevel starts.
	/// </summary>
	AsyncOperation AsyOp;
	public GameObject LoadingPanel;
	public GameObject As_ActionCamera;
	/// <summary>
	/// Read from PlayerPrefs in Start and again on every Update; it chooses the mission text, the
	/// failure text and, from level 5 up, the rain effect.
	/// </summary>
	public int LevelNumber;
	public GameObject Raineffect;
	//_____________Counter________________________
	int TotalEnimies;
	/// <summary>
	/// Number of objects tagged "Enemy", counted again on every frame.
	/// </summary>
	int RemainingEnemies;
	public UILabel _TotalEnemies;
	public UILabel _RemianingEnemies;
	bool enemiesCounted;
	public GameObject QuitWindow;
	public GameObject YesButton;
	public GameObject NoButton;
	public GameObject CounterPanel;
	public GameObject Game1Button;
	public GameObject Game2Button;
	/// <summary>
	/// Any value set in the Inspector is replaced in Start by the unityAdd component on this same
	/// object.
	/// </summary>
	public unityAdd _unityAdd;
    void Start()
    {
		
		_unityAdd =gameObject.GetComponent<unityAdd>();
		_GameManagerScript = GameManager.GetComponent<playerPositionHoldar>();
		MainMenuMusic = gameObject.GetComponent<AudioSource>();
		// GetInt returns 0 when the key is missing, and 0 matches no case in MissionsCallMethod or
		// LevelFailPanelActive, so the labels keep whatever text they already had.
		LevelNumber = PlayerPrefs.GetInt("LevelNumber");
		// Time stays frozen behind the mission panel until its OK button sets the scale back to 1.
		Time.timeScale = 0;
		//___________________MissionOf Level_________________
		MissionsCallMethod();
		//_________________Buttons_________________
		UIEventListener.Get(ShootButton).onPress += MyPress;
		UIEventListener.Get(ZoomButton).onClick += MyClick;
		UIEventListener.Get(ChangeWeaponButton).onClick += MyClick;
		UIEventListener.Get(PauseButton).onClick += MyClick;
		FPSmotor = PlayerObj.GetComponent<FPSController>();
		gunHanddle = PlayerObj.GetComponent<GunHanddle>();
		// The slider starts at 0, so every gun starts at zoom index 0.
		ScrollValue.value = 0;
		UIEventListener.Get(Resume_pause).onClick += MyClick;
		UIEventListener.Get(replay_pause).onClick += MyClick;
		UIEventListener.Get(Home_pause).onClick += MyClick;
		UIEventListener.Get(Retry_LevelFail).onClick += MyClick;
		UIEventListener.Get(Home_LevelFail).onClick += MyClick;
		UIEventListener.Get(YesButton).onClick += MyClick;
		UIEventListener.Get(NoButton).onClick += MyClick;
		UIEventListener.Get(Next_LevelUP).onClick += MyClick;
		UIEventListener.Get(Replay_LevelUP).onClick += MyClick;
		UIEventListener.Get(Home_LevelUP).onClick += MyClick;
		UIEventListener.Get(Game1Button).onClick += MyClick;
		UIEventListener.Get(Game2Button).onClick += MyClick;
		UIEventListener.Get(OkButton).onClick += MyClick;
		// A nonzero "DontRepeate" is cleared at once, and "LeveltoUnlock" drops back to 1, which
		// leaves only level 1 open.
		if(PlayerPrefs.GetInt("DontRepeate") != 0)
		{
			PlayerPrefs.SetInt("DontRepeate",0);
			PlayerPrefs.SetInt("LeveltoUnlock",1);
		}

	if(LevelNumber >= 5)
		{
			Raineffect.SetActive(true);
		}

	}
	/// <summary>
	/// Scene 1 is the gameplay scene. "LevelNumber" is unchanged here, so the same level loads
	/// again while the loading panel covers the screen.
	/// </summary>
	public void Loadlevel()
	{
		LoadingPanel.SetActive(true);
		AsyOp = Application.LoadLevelAsync(1);
	}

	/// <summary>
	/// Adds one on each call; nothing in this class decreases the count.
	/// </summary>
	public void LeftEnemy()
	{
		EnemiesLeft =EnemiesLeft+ 1 ;
	}


	void Update ()
	{

		// The total is sampled only once, on the first Update: enemies spawned in Start must exist
		// before they are counted, and the total stays fixed while they are destroyed.
		if(!enemiesCounted)
		{
		enemiesCounted = true;
		TotalEnimies = GameObject.FindGameObjectsWithTag("Enemy").Length;
			
        }
		RemainingEnemies = GameObject.FindGameObjectsWithTag("Enemy").Length;
		_TotalEnemies.text = ""+ TotalEnimies;
		// Shows the LeftEnemy count, not the tag count kept in RemainingEnemies.
		_RemianingEnemies.text = ""+ EnemiesLeft;
		if(Time.timeScale > 0)
		{
			CounterPanel.SetActive(true);
		}
		else 
		{
			CounterPanel.SetActive(false);
		}
		//_________________Music On/Off Function_________________
		if(PlayerPrefs.GetInt("Music") == 1 && Time.timeScale >0)
		{
			if(!MainMenuMusic.isPlaying)
				MainMenuMusic.Play();
               
			
		}
		else if(PlayerPrefs.GetInt("Music") == 0 || Time.timeScale == 0 || PlayerPrefs.GetInt("Sound") == 0 )
		{
			if(MainMenuMusic.isPlaying)
				MainMenuMusic.Stop();
		
		}
		// Reading the key again on every frame lets the field follow any change made to the stored
		// value.
		LevelNumber = PlayerPrefs.GetInt("LevelNumber");
		//________________________Zoom Function______________________
		int indexZoom = (int)(ScrollValue.value * 10);
		if(indexZoom > 6)
		{
			indexZoom = 6;
		}
		// Every gun gets the same index. Guns are checked in order and a later gun overrides an
		// earlier one: if gun 0 is zooming and gun 1 is active but not zooming, the slider ends up
		// hidden and reset. The second test reads as (not zooming and active) or time is 0.
		for (int i = 0; i < Guns.Length; i++) {
			Guns[i].IndexZoom = indexZoom;
			if (Guns [i].Zooming && Time.timeScale == 1)
				ZoomSlider.SetActive (true);
			if (!Guns [i].Zooming && Guns [i].Active || Time.timeScale == 0) {
				ZoomSlider.SetActive (false);
				ScrollValue.value = 0;
			}
		}
		//_______________________Changing Level______________________
	
		if(Input.GetKey(KeyCode.Escape) && (Time.timeScale != 0))
		{
			QuitWindow.SetActive(true);
			if(Time.timeScale != 0)
			{
				Time.timeScale = 0;
			}
			ShootButton.SetActive(false);
			ChangeWeaponButton.SetActive(false);
			ZoomButton.SetActive(false);
			ZoomSlider.SetActive(false);
			PauseButton.SetActive(false);
			As_ActionCamera.SetActive(false);
		}
	}




	/// <summary>
	/// Finds the clicked button by comparing GameObject names, so two buttons that share a name
	/// both run the first branch that matches. Zoom, weapon switch and pause react only while the
	/// time scale is exactly 1.
	/// </summary>
	public void MyClick(GameObject btn)
	{
		//_________________Actions Buttons_______________
		if(btn.gameObject.name == ZoomButton.name && Time.timeScale == 1)
		{
			gunHanddle.Zoom();
		}
		else if(btn.gameObject.name == ChangeWeaponButton.name && Time.timeScale == 1)
		{
			gunHanddle.SwitchGun();
		}
		else if(btn.gameObject.name == PauseButton.name && Time.timeScale == 1)
		{
											 // The ad helper is called first, then time freezes
											 // and the HUD is hidden; an Advertisement ad is also
											 // shown if one is ready.
											 _unityAdd.ShowUnityAdd();
												if(Time.timeScale == 1)
												{
													Time.timeScale = 0;
												}
										   PausePanel.SetActive(true);
			                               ShootButton.SetActive(false);
			                               ZoomButton.SetActive(false);
			                               ZoomSlider.SetActive(false);
			                               PauseButton.SetActive(false);
                                            ChangeWeaponButton.SetActive(false);
				                            As_ActionCamera.SetActive(false);
											if(Advertisement.IsReady())
												{
													Advertisement.Show();
												}
		}
		//_____________PausePanel_________
		else if(btn.gameObject.name == Resume_pause.name)
		{
															// Undoes every step of the pause branch and restarts
															// time.
															Time.timeScale =1;
															PausePanel.SetActive(false);
															ShootButton.SetActive(true);
															ZoomButton.SetActive(true);
															ZoomSlider.SetActive(true);
															PauseButton.SetActive(true);
															ChangeWeaponButton.SetActive(true);
				                                            As_ActionCamera.SetActive(true);
		}
		else if(btn.gameObject.name == Home_pause.name)
		{
						// The method keeps running after the load call, so the preference and the
						// ad below are still handled in this click.
						Application.LoadLevel(0);
						PlayerPrefs.SetInt("MainMenuePanleActive",1);
						if(Advertisement.IsReady())
												{
													Advertisement.Show();
												}
		}
		else if(btn.gameObject.name == replay_pause.name)
		{
		// Replays the current level through Loadlevel; the new scene's Start sets time to 0 again.
		Loadlevel();  
		PausePanel.SetActive(false);
		}
		//______________Level Fail _______________
		else if(btn.gameObject.name == Retry_LevelFail.name)
		{
			Loadlevel();
			levelFailPanel.SetActive(false);
		}
		else if(btn.gameObject.name == Home_LevelFail.name)
		{
			PlayerPrefs.SetInt("MainMenuePanleActive",1);
			Application.LoadLevel(0);
			if(Advertisement.IsReady())
												{
													Advertisement.Show();
												}
		}
		
		//_________________Level Up_____________
		else if(btn.gameObject.name == Replay_LevelUP.name)
		{
		Loadlevel();
		levelUpPanel.SetActive(false);
		
		}
		else if(btn.gameObject.name == Home_LevelUP.name)
		{
			Application.LoadLevel(0);
			// Raises "LeveltoUnlock" by one only while it is not above the cleared level: clearing
			// level 3 with the value at 3 makes it 4, while replaying level 2 with the value at 4
			// leaves it unchanged.
			if(PlayerPrefs.GetInt("LeveltoUnlock") <= LevelNumber)
			{
				PlayerPrefs.SetInt("LeveltoUnlock",PlayerPrefs.GetInt("LeveltoUnlock")+1);
			}
			if(Advertisement.IsReady())
												{
													Advertisement.Show();
												}
		}
		else if(btn.gameObject.name == Next_LevelUP.name)
		{
			PlayerPrefs.SetInt("MainMenuePanleActive",0);
            // The stored level number goes up by one, but the LevelNumber field below still holds
            // the cleared level. For example, clearing level 3 with "LeveltoUnlock" at 3 stores 4
            // as the level and, because 3 is at most 3, opens level 4; scene 1 then reads 4 in
            // Start.
            PlayerPrefs.SetInt("LevelNumber", PlayerPrefs.GetInt("LevelNumber")+1);
			if(PlayerPrefs.GetInt("LeveltoUnlock") <= LevelNumber)
			{
				PlayerPrefs.SetInt("LeveltoUnlock",PlayerPrefs.GetInt("LeveltoUnlock")+1);
			}
            Application.LoadLevel(1);
			levelUpPanel.SetActive(false);
			_GameManagerScript.Next_Level = true;
		}

	//_________________Mission Panel________________
	else if(btn.gameObject.name == OkButton.name)
	{
	// Leaving the mission panel is what starts play, since Start left the time frozen.
	if(Time.timeScale <=0)
	{
		Time.timeScale = 1;
	}
	MissionPanel.SetActive(false);
	As_ActionCamera.SetActive(true);
	}

	else if(btn.gameObject.name == YesButton.name)
	{
		QuitWindow.SetActive(false);
		// Quits the application after closing the window.
		Application.Quit();

	}
	else if(btn.gameObject.name == NoButton.name)
	{

		// Restores the HUD hidden by the Escape handling in Update and restarts time.
		ShootButton.SetActive(true);
		ChangeWeaponButton.SetActive(true);
		ZoomButton.SetActive(true);
		ZoomSlider.SetActive(true);
		PauseButton.SetActive(true);
		As_ActionCamera.SetActive(true);
		QuitWindow.SetActive(false);
		Time.timeScale = 1;
	}
		else if(btn.gameObject.name == Game1Button.name)
		{
		 // Opens an external store page in the browser or store app.
		 Application.OpenURL("https://play.google.com/store/apps/details?id=com.lanlevik.superbikeracing");
		}
		else if(btn.gameObject.name == Game2Button.name)
		{
		 Application.OpenURL("https://play.google.com/store/apps/details?id=com.LanleVik.CoupArmyVsPoliceForce");
		}
		
	}
	

	/// <summary>
	/// Each press made while the time scale is exactly 1 fires one shot and sets Fire; this class
	/// never sets Fire back to false.
	/// </summary>
	public void MyPress(GameObject btn, bool IsPressed)
	{
		
		//________________________FireArms_________________________
		if (IsPressed && Time.timeScale == 1)
		{
			if(btn.gameObject.name == ShootButton.name )
			{
		
		gunHanddle.Shoot();
		Fire = true;
			}
	    }
		else if(!IsPressed)
		{
			if(btn.gameObject.name == ShootButton.name )
			{
			}
		}
	}
	/// <summary>
	/// Both flags stay set once raised, so whichever of LevelFail and LevelUP is called second
	/// shows nothing. If neither flag was set before, the failure panel follows after three
	/// seconds.
	/// </summary>
	public void LevelFail()
	{
		Debug.Log("Fail Method Is Called");
		LevelFailbool = true;
		if(LevelUpBool ==false)
		{
		Invoke("LevelFailPanelActive" , 3);
        }
		else return;
	}
	public void LevelFailPanelActive()
	{
		// Freezes time, then picks the failure text from the level and from the "SenderName"
		// preference. When that value is "Civilian", the civilian message is shown and the value
		// is reset to "NonCivi", so it applies to one failure only. Levels outside 1 to 10 leave
		// the label unchanged.
		Time.timeScale =0;
		
		//_________________Level Failed Resons_________________
		switch (LevelNumber)
		{
			case 1:
                if (PlayerPrefs.GetString("SenderName") == "Civilian")
                {
                    PlayerPrefs.SetString("SenderName","NonCivi");
                    _levelfailAlert.text = "You Killed Innocent Civilian, Don't Do That Again";
                }
                else
                {
                    _levelfailAlert.text = "Wild Lion Killed Innocent Civilian.Be Careful Next Time";
                }
				break;
			case 2:
                if (PlayerPrefs.GetString("SenderName") == "Civilian")
                {
                    PlayerPrefs.SetString("SenderName","NonCivi");
                    _levelfailAlert.text = "You Killed Innocent Civilian, Don't Do That Again";
                }
                else
                {
                    _levelfailAlert.text = "Wild Lion Killed Innocent Civilian.Be Careful Next Time";
                }
            
				break;
			case 3:
                if (PlayerPrefs.GetString("SenderName") == "Civilian")
                {
                    PlayerPrefs.SetString("SenderName","NonCivi");
                    _levelfailAlert.text = "You Killed Innocent Civilian, Don't Do That Again";
                }
                else
                {
                    _levelfailAlert.text = "You Are Acountable For The Death Of Foreign Tourists";
                }
            
				break;
			case 4:
                if (PlayerPrefs.GetString("SenderName") == "Civilian")
                {
                    PlayerPrefs.SetString("SenderName","NonCivi");
                    _levelfailAlert.text = "You Killed Innocent Civilian, Don't Do That Again";
                }
                else
                {
                    _levelfailAlert.text = "City Is In Lions Control You Failed To Kill Them";
                }
				break;
			case 5:
                if (PlayerPrefs.GetString("SenderName") == "Civilian")
                {
                    PlayerPrefs.SetString("SenderName","NonCivi");
                    _levelfailAlert.text = "You Killed Innocent Civilian, Don't Do That Again";
                }
                else
                {
                    _levelfailAlert.text = "Be careful Wild Lion Killed Civilian";
                }
				
				break;
			case 6:
                if (PlayerPrefs.GetString("SenderName") == "Civilian")
                {
                    PlayerPrefs.SetString("SenderName","NonCivi");
                    _levelfailAlert.text = "You Killed Innocent Civilian, Don't Do That Again";
                }
                else
                {
                    _levelfailAlert.text = "City Is In Lions Control You Failed To Kill Them";
                }
				break;
			case 7:
                if (PlayerPrefs.GetString("SenderName") == "Civilian")
                {
                    PlayerPrefs.SetString("SenderName","NonCivi");
                    _levelfailAlert.text = "You Killed Innocent Civilian, Don't Do That Again";
                }
                else
                {
                    _levelfailAlert.text = "You Failed:Rhinoceros Killed The Passengers";
                }
				break;
			case 8:
                if (PlayerPrefs.GetString("SenderName") == "Civilian")
                {
                    PlayerPrefs.SetString("SenderName","NonCivi");
                    _levelfailAlert.text = "You Killed Innocent Civilian, Don't Do That Again";
                }
                else
                {
                    _levelfailAlert.text = "Crocodile Killed Civilian, Don't Let Him Do This Next Time";
                }
				break;
			case 9:
                if (PlayerPrefs.GetString("SenderName") == "Civilian")
                {
                    PlayerPrefs.SetString("SenderName","NonCivi");
                    _levelfailAlert.text = "You Killed Innocent Civilian, Don't Do That Again";
                }
                else
                {
                    _levelfailAlert.text = "Oh No! Wild Rhinoceros Killed Civilian";
                }
				break;
			case 10:
                if (PlayerPrefs.GetString("SenderName") == "Civilian")
                {
                    PlayerPrefs.SetString("SenderName","NonCivi");
                    _levelfailAlert.text = "You Killed Innocent Civilian, Don't Do That Again";
                }
                else
                {
                    _levelfailAlert.text = "What Was That? Lions Spread Out In The City";
                }
				break;
			default:
				break;
		}
		
		// Shows the failure panel, hides the action buttons and the action camera, and plays an ad
		// if one is ready.
		levelFailPanel.SetActive(true);
		ShootButton.SetActive(false);
		ZoomButton.SetActive(false);
		ZoomSlider.SetActive(false);
		PauseButton.SetActive(false);
		As_ActionCamera.SetActive(false);
        ChangeWeaponButton.SetActive(false);
		
							if(Advertisement.IsReady())
							{
								Advertisement.Show();
							}
	}
	/// <summary>
	/// Works like LevelFail: the success panel follows three seconds later only when no failure has
	/// been reported before it.
	/// </summary>
	public void LevelUP()
	{
		Debug.Log("This Code is Working");
		LevelUpBool = true;
		if(LevelFailbool == false)
		{
		Invoke("LevelUPPanelActive" , 3);
        }
		else 
		return;
	
	}
	/// <summary>
	/// Freezes time, hides the HUD and shows the level-cleared panel, whose buttons MyClick
	/// handles.
	/// </summary>
	public void LevelUPPanelActive()
	{
		Time.timeScale = 0;
		ShootButton.SetActive(false);
		ZoomButton.SetActive(false);
		ZoomSlider.SetActive(false);
		PauseButton.SetActive(false);
		levelUpPanel.SetActive(true);
		As_ActionCamera.SetActive(false);
        ChangeWeaponButton.SetActive(false);
		
							if(Advertisement.IsReady())
							{
							  Advertisement.Show();
                            }
	}
	public void MissionsCallMethod()
	{
		// Called from Start while time is already frozen; the panel stays up until OK is pressed.
		MissionPanel.SetActive(true);
		As_ActionCamera.SetActive(false);
	// Levels 1 to 10 each get their own text, 11 gets a placeholder, and any other value leaves
	// the label unchanged.
	switch (LevelNumber)
		{
			case 1:
				MissionLabel.text = "Save Mr. Smith And His Friend Jhonsen From Wild Lions Attack";
				break;
			case 2:
			   MissionLabel.text = "Wild Lions Are On The Run, Protect Passengers From Their Attack";
				break;
			case 3:
			    MissionLabel.text = "Save Foreign Tourists From Crocodile Atttack";
				break;
			case 4:
				MissionLabel.text = "Wild Lions Are Out Of Control, Don't Let Them Kill Innocent Passengers";
				break;
			case 5:
				MissionLabel.text = "Shoot Angry Lions Before They Tear Apart Civilians In Parking";
				break;
			case 6:
				MissionLabel.text = "Civilians are In City Park.Don't Let Them Become Prey of Wild Lions";
				break;
			case 7:
				MissionLabel.text = "Shoot Wild Rhinoceros Before They Kill City Passengers";
				break;
			case 8:
				MissionLabel.text = "Families Are Enjoying Lake Side. Save Them From Crocodile Attack";
				break;
			case 9:
				MissionLabel.text = "Civilian are Enjoying In Park Save Them From Wild Rhinoceros";
				break;
			case 10:
			    MissionLabel.text = "Lions Just Escaped From Zoo. Kill them Before They Spread Out In City";
		        break;
          case 11:
                 MissionLabel.text = "Comming Soon";
                break;
            default:
			break;
		}
	}
}
