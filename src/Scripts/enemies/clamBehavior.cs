/*
 * Moves a hopping enemy that alternates between wandering and shooting. timer counts down from
 * moveTime. In the first half the clam moves in the direction moveDir picks, jumps whenever
 * grounded and re-rolls atkChance. At zero it may attack and fire one pearl, then picks a new
 * direction and restarts.
 */
using UnityEngine;

public class clamBehavior : MonoBehaviour {
	public Rigidbody2D rb;
	public int moveSpeed;
	public int moveTime;
	public int attackTime;
	public int attackTimer;
	public float atkChance;
	public int timer;
	public double moveDir;
	public Animator anim;
	public bool grounded;
	public LayerMask groundLayer;
	public Transform groundCheck;
	public float jumpForce;
	public GameObject projectile;
	public float pearlForce;
	pauseScript pause;

    AudioSource source;
    public AudioClip shoot;

	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator> ();
		rb = GetComponent<Rigidbody2D> ();
		pause = GameObject.Find ("PauseMenu").GetComponent<pauseScript> ();
		timer = moveTime;
        source = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
		anim.SetFloat ("Speed", Mathf.Abs(GetComponent<Rigidbody2D> ().velocity.x));

		if (timer > moveTime / 2) {
			if (moveDir >= 0.5) {
				rb.velocity = new Vector2 (moveSpeed, rb.velocity.y);
			} else {
				rb.velocity = new Vector2 (-moveSpeed, rb.velocity.y);
			}
			grounded = Physics2D.OverlapCircle (groundCheck.position, 0.1f, groundLayer);
			if (grounded) {
				rb.velocity = new Vector2 (rb.velocity.x, jumpForce);
			}
			// The value is re-rolled on every moving frame, so only the last roll of that half
			// decides the attack.
			atkChance = Random.value;
		}

		if (timer > 0 && !pause.paused) {
			timer --;
		}

		if (attackTimer > 0 && !pause.paused) {
			attackTimer --;
		}

		if (timer == 0) {
			// A roll above 0.4 (60%) starts an attack and is zeroed so the trigger fires once;
			// without an attack, if attackTimer is already 0 the cycle restarts at once.
			if (atkChance > 0.4) {
				atkChance = 0;
				anim.SetTrigger ("Attack");
				attackTimer = attackTime;
			}
			// The pearl fires ten frames into the attack, at 50 when attackTime is 60. Its x speed
			// is three times moveSpeed, with sign opposite to scale x, which is the facing
			// direction.
			if (attackTimer == attackTime - 10) {
				GameObject pearl = Instantiate (projectile, gameObject.transform.position, gameObject.transform.rotation);
				pearl.GetComponent<Rigidbody2D> ().velocity = new Vector2 (moveSpeed * -transform.localScale.x * 3f, pearlForce);
                source.PlayOneShot(shoot);
            }
			if (attackTimer == 0) {
				timer = moveTime;
				moveDir = Random.value;
			}
		}

		// Scale x is -1 when moving right and 1 when moving left.
		if (rb.velocity.x > 0) {
			transform.localScale = new Vector3 (-1f, 1f, 1f);
		}
		else if (rb.velocity.x < 0){
			transform.localScale = new Vector3 (1f, 1f, 1f);
		}
	}
}
