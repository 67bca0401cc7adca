/*
 * Makes an enemy wait, then charge sideways at the object named "Player" once that object is level
 * with it and within startChargeDistance horizontally. Each frame it finds the player by name,
 * counts waitTimer down, and on starting a charge sets chargeTimer and plays the charge clip.
 * While charging it drives horizontal velocity until chargeTimer reaches zero, then reloads
 * waitTimer from waitingTime. Timers count frames, not seconds, and only tick while pauseScript
 * reports not paused.
 */
using UnityEngine;
using UnityEngine.UI;

public class unicornBehavior : MonoBehaviour {
	Rigidbody2D rb;
	public float moveSpeed;
	public bool charging;
	public bool chargeRight;
	public float startChargeDistance;
	public int chargeTime;
	public int chargeTimer;
	public int waitTimer;
	public int waitingTime;
	public Animator anim;
	pauseScript pause;
	AudioSource source;
	bool playerHeightEven;
	public AudioClip charge;
	// Use this for initialization
	void Start () {
		rb = gameObject.GetComponent<Rigidbody2D> ();
		anim = GetComponent<Animator> ();
		pause = GameObject.Find ("PauseMenu").GetComponent<pauseScript> ();
		source = GetComponent<AudioSource> ();
	}
	
	// Update is called once per frame
	void Update () {
		// The height check is strict on both sides: with the enemy at y=2, only a player strictly
		// between y=1 and y=3 counts as level.
		if (GameObject.Find ("Player").transform.position.y < gameObject.transform.position.y + 1 &&
			 GameObject.Find ("Player").transform.position.y > gameObject.transform.position.y - 1) {
			playerHeightEven = true;
		} else {
			playerHeightEven = false;
		}
		anim.SetFloat ("Speed", Mathf.Abs (GetComponent<Rigidbody2D>().velocity.x));
		if (!charging) {
			if (waitTimer > 0 && !pause.paused) {
				-- waitTimer;
			}
			// If the player shares the enemy's exact x, neither branch runs and no charge starts.
			if (waitTimer == 0) {
				if (GameObject.Find ("Player").transform.position.x > gameObject.transform.position.x) {
					chargeRight = true;
					if (GameObject.Find ("Player").transform.position.x - gameObject.transform.position.x < startChargeDistance && playerHeightEven) {
						chargeTimer = chargeTime;
						charging = true;
						source.PlayOneShot (charge);
					}
				}
				if (GameObject.Find ("Player").transform.position.x < gameObject.transform.position.x) {
					chargeRight = false;
					if (gameObject.transform.position.x - GameObject.Find ("Player").transform.position.x < startChargeDistance && playerHeightEven) {
						chargeTimer = chargeTime;
						charging = true;
						source.PlayOneShot (charge);
					}
				}
			}
		}
		if (charging) {
			if (chargeTimer > 0 && !pause.paused) {
				-- chargeTimer;
			}
			// Velocity is set even while paused, since only the timer decrement checks pause.
			if (chargeRight) {
				rb.velocity = new Vector2 (moveSpeed, rb.velocity.y);
			}
			if (!chargeRight) {
				rb.velocity = new Vector2 (-moveSpeed, rb.velocity.y);
			}
			if (chargeTimer == 0) {
				charging = false;
				waitTimer = waitingTime;
			}
		}
		// A horizontal speed of exactly zero keeps the previous facing.
		if (rb.velocity.x > 0) {
			transform.localScale = new Vector3 (1, 1, 1);
		} else if (rb.velocity.x < 0){
			transform.localScale = new Vector3 (-1, 1, 1);
		}
	}
}
