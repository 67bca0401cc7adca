/*
 * Opens a stat allocation screen whenever the player has unspent stat points. While points remain,
 * Update freezes the game (time scale 0, pause flag set, player controlTimer set very high) and
 * refreshes the labels. StrengthUp, MagUp and DexUp each spend one point, and on the last point
 * they hide the screen and restore time and control. The object persists across scenes, so
 * OnLevelWasLoaded fetches the pause menu of each newly loaded scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class levelUpScript : MonoBehaviour {
	public GameObject levelUpScreen;
	playerStats playerstat;
	playerScript playerScript;
	public pauseScript pause;

	public GameObject textObject;
	public GameObject strtextObject;
	public GameObject magtextObject;
	public GameObject dextextObject;
	Text pointsText;
	Text strText;
	Text magText;
	Text dexText;
	// Use this for initialization
	void Start () {
		DontDestroyOnLoad (gameObject);
		playerstat = GameObject.Find("Player").GetComponent<playerStats>();
		playerScript = GameObject.Find ("Player").GetComponent<playerScript>();

		pointsText = textObject.GetComponent<Text> ();
		strText = strtextObject.GetComponent<Text> ();
		magText = magtextObject.GetComponent<Text> ();
		dexText = dextextObject.GetComponent<Text> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (playerstat.statPoints > 0){
			levelUpScreen.SetActive(true);
			Time.timeScale = 0;
			pause.paused = true;
			playerScript.controlTimer = 1000000000;

			pointsText.text = "You have " + playerstat.statPoints + " skill points remaining. Chpoose which stats to increase";
			strText.text = "Strength: " + playerstat.str;
			magText.text = "Magic: " + playerstat.mag;
			dexText.text = "Dexterity: " + playerstat.dex;
		}
	}

	void OnLevelWasLoaded(int level) {
		pause = GameObject.Find ("PauseMenu").GetComponent<pauseScript> ();
	}

	public void StrengthUp() {
		playerstat.str = playerstat.str + 1;
		playerstat.statPoints = playerstat.statPoints - 1;
		if (playerstat.statPoints == 0) {
			// The flag is toggled rather than cleared; it ends up false because Update kept
			// setting it to true while points remained.
			pause.paused = !pause.paused;
			levelUpScreen.SetActive (false);
			Time.timeScale = 1;
			playerScript.controlTimer = 0;
		}
	}

	public void MagUp() {
		playerstat.mag = playerstat.mag + 1;
		playerstat.statPoints = playerstat.statPoints - 1;
		if (playerstat.statPoints == 0) {
			pause.paused = !pause.paused;
			levelUpScreen.SetActive (false);
			Time.timeScale = 1;
			playerScript.controlTimer = 0;
		}
	}

	public void DexUp() {
		playerstat.dex = playerstat.dex + 1;
		playerstat.statPoints = playerstat.statPoints - 1;
		if (playerstat.statPoints == 0) {
			pause.paused = !pause.paused;
			levelUpScreen.SetActive (false);
			Time.timeScale = 1;
			playerScript.controlTimer = 0;
		}
	}
}
