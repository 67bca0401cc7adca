/*
 * Makes the bird pace back and forth by reversing its horizontal velocity each time a
 * frame-counted timer drops below zero. The timer stops while the pause menu's flag is set. The
 * sprite is mirrored to face the direction of travel.
 */
using UnityEngine;

public class birdBehavior : MonoBehaviour {
	private Rigidbody2D rb;
	public float moveSpeed;
	public float timer;
	private pauseScript pause;
    AudioSource source;
    public AudioClip randomsound;

    // Use this for initialization
    void Start () {
		rb = gameObject.GetComponent<Rigidbody2D> ();
		pause = GameObject.Find ("PauseMenu").GetComponent<pauseScript> ();
        source = GetComponent<AudioSource>();
    }
	
	// Update is called once per frame
	void Update () {
		if (!pause.paused) {
			// The countdown is counted in frames, not seconds.
			timer--;
		}
		if (this.timer < 0) {
			// A speed of zero counts as not moving left, so a resting bird starts moving left.
			if (rb.velocity.x < 0){
				rb.velocity = new Vector2 (moveSpeed, rb.velocity.y);
			}

			else{
				rb.velocity = new Vector2 (-moveSpeed, rb.velocity.y);
			}

            if (Random.value > 0.6) {
                source.PlayOneShot(randomsound);
            }
			// Restarts the countdown at a random 0 to 100 frames.
			timer = Random.value * 100;
		}
		if (rb.velocity.x > 0) {
			transform.localScale = new Vector3 (1f, 1f, 1f);
		}
		else if (rb.velocity.x < 0){
			transform.localScale = new Vector3 (-1f, 1f, 1f);
		}
	}
}
