/*
 * Counts active objects tagged Enemy every frame. The first time none remain, it sends LevelUP to
 * GameplayUI, and the GameOver flag keeps the message from being sent again.
 */
using UnityEngine;

public class gameOverStatus : MonoBehaviour {
    public GameObject GameplayUI;
    private GameplayUIController _GameplayUIController;
    public int Lions;
	public bool GameOver;
	void Start () {

        Lions = GameObject.FindGameObjectsWithTag("Enemy").Length;
	
	}
	
	// Update is called once per frame
	void Update () {

        Lions = GameObject.FindGameObjectsWithTag("Enemy").Length;
        if (Lions == 0 && !GameOver)
       {
			GameOver = true;
            GameplayUI.SendMessage("LevelUP", SendMessageOptions.DontRequireReceiver); 
        }
		
	}
}
