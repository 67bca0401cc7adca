/*
 * Shows shop text only while the player's lastPortal is 1999: defaultText first, then secretText
 * once secrettimer counts below zero. Elsewhere both hide and the countdown resets.
 */
using UnityEngine;
using UnityEngine.UI;

public class shopScript : MonoBehaviour {
	public GameObject defaultText;
	public GameObject secretText;
	private playerStats player;
	public int secrettimer;
	private int secretdelay = 5*60;
	// Use this for initialization
	void Start () {
		player = GameObject.Find ("Player").GetComponent<playerStats> ();
		secrettimer = secretdelay;
	}
	
	// Update is called once per frame
	void Update () {
		if (player.lastPortal == 1999) {
			secrettimer--;
			if (secrettimer > 0) {
				defaultText.SetActive (true);
			}
			// A timer of exactly zero matches neither branch, so the swap happens one frame later.
			if (secrettimer < 0) {
				defaultText.SetActive (false);
				secretText.SetActive (true);
			}
		} else {
			defaultText.SetActive (false);
			secretText.SetActive (false);
			secrettimer = secretdelay;
		}
	}
}
