/*
 * Makes a slime hop every jumpTime unpaused frames: it triggers the hop animation, plays the jump
 * clip, and launches upward at jumpForce with a random left or right speed, then flips its sprite
 * to match horizontal motion.
 */
using UnityEngine;

public class slimeBehavior : MonoBehaviour {

	public Rigidbody2D rb;
	public int moveSpeed;
	public int jumpForce;
	public int jumpTime;
	public int timer;
	public double jumpDir;
	public Animator anim;
	private pauseScript pause;
	private AudioSource source;
	public AudioClip jump;

	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator> ();
		rb = GetComponent<Rigidbody2D> ();
		pause = GameObject.Find ("PauseMenu").GetComponent<pauseScript> ();
		timer = jumpTime;
		source = GetComponent<AudioSource> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (!pause.paused) {
			timer--;
		}
		// This exact test needs jumpTime above zero; otherwise the counter drops below zero and
		// the slime never hops.
		if (timer == 0) {
			anim.SetTrigger ("hopTrig");
			source.PlayOneShot (jump);
			timer = jumpTime;
			jumpDir = Random.value;
			rb.velocity = new Vector2(rb.velocity.x, jumpForce);
			if (jumpDir >= 0.5) {
				rb.velocity = new Vector2 (moveSpeed, rb.velocity.y);
			} else {
				rb.velocity = new Vector2 (-moveSpeed, rb.velocity.y);
			}
		}
		if (rb.velocity.x > 0f) {
			transform.localScale = new Vector3 (-1f, 1f, 1f);
		} else if (rb.velocity.x < 0f) {
			transform.localScale = new Vector3 (1f, 1f, 1f);
		}
	}
}
