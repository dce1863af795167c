/*
 * Shows the run timer as minutes:seconds:hundredths at the top left, with font size a twenty-fifth
 * of the smaller screen side, and copies the death count into a child TextMesh each frame.
 */
using UnityEngine;

public class UI : MonoBehaviour {

	private GUIStyle DeathUIFont;
	private GUIStyle LevelUIFont;
	private GameController gameController;
	private string textTime;
	private TextMesh deaths;

	void Start () {
		deaths = transform.FindChild("Deaths").GetComponent<TextMesh>();
		gameController = GameObject.Find("MotherBrain").GetComponent<GameController>();
		DeathUIFont = new GUIStyle();
		DeathUIFont.fontSize = Mathf.Min(Screen.width,Screen.height)/25;
		DeathUIFont.normal.textColor = Color.white;
		DeathUIFont.wordWrap = false;
		LevelUIFont = new GUIStyle();
		LevelUIFont.fontSize = Mathf.Min(Screen.width,Screen.height)/25;
		LevelUIFont.normal.textColor = Color.white;
		LevelUIFont.wordWrap = false;
	}

	void OnGUI () {
		// The time is cast to int before dividing; 75.5 seconds gives 1, 15 and 50, shown as
		// 01:15:50.
		int minutes = (int)gameController.GetTime() / 60; 
		int seconds = (int)gameController.GetTime() % 60;
		int fraction = (int)(gameController.GetTime() * 100) % 100;
		textTime = string.Format ("{0:00}:{1:00}:{2:00}",minutes, seconds, fraction);
		GUI.Label(new Rect(10, 10, Screen.width, Screen.height), textTime, LevelUIFont);
	}

	void Update () {
		deaths.text =  "" + gameController.GetDeath();
	}
}
