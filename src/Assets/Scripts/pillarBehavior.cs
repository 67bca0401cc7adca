/*
 * Runs a short-lived attack pillar that plays an earth or fire sound (chosen by isFire), shakes in
 * place, rises, halts and then destroys itself. A single countdown, riseTimer, drops once per
 * physics step in FixedUpdate and selects the phase. Update applies the motion for that phase.
 */
using UnityEngine;

public class pillarBehavior : MonoBehaviour {
	Rigidbody2D rb;
	float startPos;
	int shakeCycle = 6;
	int shakeTimer;
	int riseCycle = 90;
	int riseTimer;
	Vector3 startR;
	Vector3 startL;
    AudioSource source;
    public AudioClip earth;
    public AudioClip fire;
    public bool isFire;



	// Use this for initialization
	void Start () {
		rb = this.gameObject.GetComponent<Rigidbody2D> ();
		startPos = this.gameObject.transform.position.x;
		shakeTimer = shakeCycle;
		riseTimer = riseCycle;
		startR = new Vector3 (startPos + 0.5f, rb.transform.position.y);
		startL = new Vector3 (startPos - 0.5f, rb.transform.position.y);
        source = this.gameObject.GetComponent<AudioSource>();

        if (!isFire)
        {
            source.PlayOneShot(earth);
        }
        if (isFire)
        {
            source.PlayOneShot(fire);
        }
    }

	void FixedUpdate () {
		riseTimer--;
	}

	// Update is called once per frame
	void Update () {
		// While riseTimer is above 55 (the first 35 of 90 steps), shakeTimer counts frames: 5, 4
		// and 6 head right and 3, 2 and 1 head left, so with a cycle of 6 it is three frames each
		// way.
		if (riseTimer > 55) {
			shakeTimer--;
			if (shakeTimer <= 0) {
				shakeTimer = shakeCycle;
			}

			if (shakeTimer > (shakeCycle / 2)) {
				this.gameObject.transform.position = Vector3.MoveTowards (this.gameObject.transform.position, startR, 1.5f * Time.deltaTime);

			} else {
				this.gameObject.transform.position = Vector3.MoveTowards (this.gameObject.transform.position, startL, 1.5f * Time.deltaTime);
			}
		}

		// The pillar rises at 2 units per second from 51 down to 1; at 52 to 55 neither the shake
		// nor the rise runs.
		if (riseTimer < 52 && riseTimer > 0) {
			rb.velocity = new Vector3 (0, 2f, 0);
		}

		// At zero the pillar stops and goes silent, then stays 135 more physics steps before being
		// destroyed.
		if (riseTimer <= 0) {
			rb.velocity = new Vector2 (0, 0);
            source.Stop();
        }

		if (riseTimer <= -135) {
			Destroy (this.gameObject);
		}
	}
}
