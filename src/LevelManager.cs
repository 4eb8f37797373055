/*
 * Runs the level-select screen. Start wires all level and mission buttons to myclick and shows or
 * hides the lock icons from the "LeveltoUnlock" preference. myclick finds the clicked button by
 * its name and maps it to a level number. Levels 1 to 4 open a mission panel with five buttons,
 * and every button on that panel starts the same level. Levels 5 to 10 have no panel and start at
 * once. Starting a level stores its number in "LevelNumber" and loads scene 1.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour {
	public GameObject Buttonlevel_1;
	public GameObject MissionPanel_L1;
	public GameObject Button_L1M1;
	public GameObject Button_L1M2;
	public GameObject Button_L1M3;
	public GameObject Button_L1M4;
	public GameObject Button_L1M5;
	public GameObject Buttonlevel_2;
	public GameObject MissionPanel_L2;
	public GameObject Button_L2M1;
	public GameObject Button_L2M2;
	public GameObject Button_L2M3;
	public GameObject Button_L2M4;
	public GameObject Button_L2M5;
	public GameObject Buttonlevel_3;
	public GameObject MissionPanel_L3;
	public GameObject Button_L3M1;
	public GameObject Button_L3M2;
	public GameObject Button_L3M3;
	public GameObject Button_L3M4;
	public GameObject Button_L3M5;
	public GameObject Buttonlevel_4;
	public GameObject MissionPanel_L4;
	public GameObject Button_L4M1;
	public GameObject Button_L4M2;
	public GameObject Button_L4M3;
	public GameObject Button_L4M4;
	public GameObject Button_L4M5;
	public GameObject Buttonlevel_5;
	public GameObject Buttonlevel_6;
	public GameObject Buttonlevel_7;
	public GameObject Buttonlevel_8;
	public GameObject Buttonlevel_9;
	public GameObject Buttonlevel_10;
	
	/// <summary>
	/// Locks exist only for levels 2 to 10; level 1 has none, so it always appears open.
	/// </summary>
	public GameObject Locklevel_2;
	public GameObject Locklevel_3;
	public GameObject Locklevel_4;
	public GameObject Locklevel_5;
	public GameObject Locklevel_6;
	public GameObject Locklevel_7;
	public GameObject Locklevel_8;
	public GameObject Locklevel_9;
	public GameObject Locklevel_10;
	// Use this for initialization
	void Start () {

		UIEventListener.Get(Buttonlevel_1).onClick += myclick;
		UIEventListener.Get(Buttonlevel_2).onClick += myclick;
		UIEventListener.Get(Buttonlevel_3).onClick += myclick;
		UIEventListener.Get(Buttonlevel_4).onClick += myclick;
		UIEventListener.Get(Buttonlevel_5).onClick += myclick;
		UIEventListener.Get(Buttonlevel_6).onClick += myclick;
		UIEventListener.Get(Buttonlevel_7).onClick += myclick;
		UIEventListener.Get(Buttonlevel_8).onClick += myclick;
		UIEventListener.Get(Buttonlevel_9).onClick += myclick;
		UIEventListener.Get(Buttonlevel_10).onClick += myclick;
		UIEventListener.Get(Button_L1M1).onClick += myclick;
		UIEventListener.Get(Button_L1M2).onClick += myclick;
		UIEventListener.Get(Button_L1M3).onClick += myclick;
		UIEventListener.Get(Button_L1M4).onClick += myclick;
		UIEventListener.Get(Button_L1M5).onClick += myclick;
		UIEventListener.Get(Button_L2M1).onClick += myclick;
		UIEventListener.Get(Button_L2M2).onClick += myclick;
		UIEventListener.Get(Button_L2M3).onClick += myclick;
		UIEventListener.Get(Button_L2M4).onClick += myclick;
		UIEventListener.Get(Button_L2M5).onClick += myclick;
		
		UIEventListener.Get(Button_L3M1).onClick += myclick;
		UIEventListener.Get(Button_L3M2).onClick += myclick;
		UIEventListener.Get(Button_L3M3).onClick += myclick;
		UIEventListener.Get(Button_L3M4).onClick += myclick;
		UIEventListener.Get(Button_L3M5).onClick += myclick;
		
		UIEventListener.Get(Button_L3M1).onClick += myclick;
		UIEventListener.Get(Button_L3M2).onClick += myclick;
		UIEventListener.Get(Button_L3M3).onClick += myclick;
		UIEventListener.Get(Button_L3M4).onClick += myclick;
		UIEventListener.Get(Button_L3M5).onClick += myclick;
		UIEventListener.Get(Button_L4M1).onClick += myclick;
		UIEventListener.Get(Button_L4M2).onClick += myclick;
		UIEventListener.Get(Button_L4M3).onClick += myclick;
		UIEventListener.Get(Button_L4M4).onClick += myclick;
		UIEventListener.Get(Button_L4M5).onClick += myclick;
		// A first run opens level 1. Level N is open while N is at most "LeveltoUnlock", and a
		// closed level shows its lock.
		if(PlayerPrefs.GetInt("LeveltoUnlock") == 0)
			PlayerPrefs.SetInt("LeveltoUnlock",1);
		// Slot i holds the lock of level i + 2. With "LeveltoUnlock" at 3, the locks of levels 2
		// and 3 are hidden and levels 4 to 10 show theirs.
		GameObject[] locks = {Locklevel_2, Locklevel_3, Locklevel_4, Locklevel_5, Locklevel_6, Locklevel_7, Locklevel_8, Locklevel_9, Locklevel_10};
		for(int i = 0; i < locks.Length; i++)
			locks[i].SetActive(i + 2 > PlayerPrefs.GetInt("LeveltoUnlock"));
	}
	
	/// <summary>
	/// An open level 1 to 4 opens its mission panel, whose buttons play it; an open level 5 to 10
	/// plays at once. A closed level does nothing.
	/// </summary>
	public void myclick(GameObject btn)
	{
		// The arrays are rebuilt on each click, and slot level - 1 holds level number level, so
		// the loops can work with level numbers directly.
		GameObject[] levels = {Buttonlevel_1, Buttonlevel_2, Buttonlevel_3, Buttonlevel_4, Buttonlevel_5, Buttonlevel_6, Buttonlevel_7, Buttonlevel_8, Buttonlevel_9, Buttonlevel_10};
		GameObject[] panels = {MissionPanel_L1, MissionPanel_L2, MissionPanel_L3, MissionPanel_L4};
		GameObject[,] missions = {{Button_L1M1, Button_L1M2, Button_L1M3, Button_L1M4, Button_L1M5},
			{Button_L2M1, Button_L2M2, Button_L2M3, Button_L2M4, Button_L2M5},
			{Button_L3M1, Button_L3M2, Button_L3M3, Button_L3M4, Button_L3M5},
			{Button_L4M1, Button_L4M2, Button_L4M3, Button_L4M4, Button_L4M5}};
		for(int level = 1; level <= levels.Length; level++)
		{
			// A locked level's button does nothing, because its number is above the unlock value.
			if(btn.gameObject.name == levels[level-1].name && level <= PlayerPrefs.GetInt("LeveltoUnlock"))
			{
				if(level <= panels.Length)
					panels[level-1].SetActive(true);
				else
					PlayLevel(level);
			}
		}
		// Mission buttons are matched by name without an unlock check. Any of the five buttons in
		// a row starts that row's level, and the mission index is not passed on.
		for(int level = 1; level <= panels.Length; level++)
		{
			for(int mission = 0; mission < 5; mission++)
			{
				if(btn.gameObject.name == missions[level-1,mission].name)
					PlayLevel(level);
			}
		}
	} 

	// Scene 1 is the gameplay scene, which reads "LevelNumber" in Start.
	void PlayLevel(int level)
	{
		// The level number is stored before the load, because scene 1 reads "LevelNumber" in its
		// Start.
		PlayerPrefs.SetInt("LevelNumber",level);
		Application.LoadLevel(1);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
