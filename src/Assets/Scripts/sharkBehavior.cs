/*
 * Drives a shark enemy that wanders left and right at moveSpeed, picking a random direction every
 * moveTime frames. It fires a laser toward the Player every shootTime frames when the Player is
 * ahead in its direction of travel, closer than shootDistance horizontally and within one unit
 * vertically. Both frame counters stop while pauseScript.paused is set; velocity and facing are
 * still updated.
 */
using UnityEngine;

public class sharkBehavior : MonoBehaviour {
	public Rigidbody2D rb;
	public float moveSpeed;
	public bool playerRight;
	public bool playerHeightEven;
	public float shootDistance;
	public GameObject laser;
	public GameObject laserSpawn;
	public int timer;
	public int shootTime;
	public bool shootReady;
	public int moveTimer;
	public int moveTime;
	private float dir;
	private AudioSource source;
	public AudioClip shoot;
	private pauseScript pause;

	// Use this for initialization
	void Start () {
		rb = GetComponent<Rigidbody2D> ();
		source = GetComponent<AudioSource> ();
		pause = GameObject.Find ("PauseMenu").GetComponent<pauseScript> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (!pause.paused) {
			timer--;
			moveTimer--;
		}
		if (moveTimer <= 0) {
			moveTimer = moveTime;
			dir = Random.value;
		}
		// Random.value lies between 0 and 1, so each direction has about even odds; until the
		// first pick, dir is 0 and the shark heads left.
		if (dir > 0.5) {
			rb.velocity = new Vector2(moveSpeed, rb.velocity.y);
		} else {
			rb.velocity = new Vector2(-moveSpeed, rb.velocity.y);
		}
		if (timer <= 0) {
			timer = shootTime;
			shootReady = true;
		}
		if (GameObject.Find ("Player").transform.position.x > gameObject.transform.position.x) {
			playerRight = true;
		} else {
			playerRight = false;
		}
		if (GameObject.Find ("Player").transform.position.y < gameObject.transform.position.y + 1f && GameObject.Find ("Player").transform.position.y > gameObject.transform.position.y - 1f) {
			playerHeightEven = true;
		} else {
			playerHeightEven = false;
		}
		// shootReady stays true after the timer expires until a shot is actually fired, so a shot
		// that was not possible then fires on the first frame the conditions hold.
		if (GameObject.Find("Player").transform.position.x - gameObject.transform.position.x < shootDistance && playerRight) {
			if (rb.velocity.x > 0f && shootReady && playerHeightEven) {
				shootReady = false;
				Shoot ();
			}
		}
		if (gameObject.transform.position.x - GameObject.Find ("Player").transform.position.x < shootDistance && !playerRight) {
			if (rb.velocity.x < 0f && shootReady && playerHeightEven) {
				shootReady = false;
				Shoot ();
			}
		}
		if (rb.velocity.x > 0f) {
			transform.localScale = new Vector3 (1f, 1f, 1f);
		} else if (rb.velocity.x < 0f) {
			transform.localScale = new Vector3 (-1f, 1f, 1f);
		}
	}
	public void Shoot(){
		source.PlayOneShot(shoot);
		if (playerRight) {
			GameObject go = Instantiate (laser, laserSpawn.transform.position, laserSpawn.transform.rotation);
			// The laser travels at five times the shark's moveSpeed and keeps whatever vertical
			// velocity the prefab starts with.
			go.GetComponent<Rigidbody2D>().velocity = new Vector2 (moveSpeed*5, go.GetComponent<Rigidbody2D>().velocity.y);
		}
		if (!playerRight) {
			GameObject go = Instantiate (laser, laserSpawn.transform.position, laserSpawn.transform.rotation);
			go.GetComponent<Rigidbody2D>().velocity = new Vector2 (-moveSpeed*5, go.GetComponent<Rigidbody2D>().velocity.y);
		}
	}
}
