/*
 * Flies a projectile sideways at speed units per second in the direction the Player faced at
 * spawn, destroying it after timer frames.
 */
using UnityEngine;

public class projectileScript : MonoBehaviour {
	public int speed;
	public int dir;
	public int timer = 65;
	// Use this for initialization
	void Start () {
		// Only an exact scale of (1, 1, 1) counts as facing right; any other scale sends it left.
		if (GameObject.Find ("Player").transform.localScale == new Vector3(1f, 1f, 1f)) {
			dir = 1;
		} else {
			dir = 0;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (dir == 1) {
			transform.Translate(Vector3.right * speed * Time.deltaTime);
		}
		if (dir == 0) {
			transform.Translate (Vector3.left * speed * Time.deltaTime);
			transform.localScale = new Vector3 (-1f, 1f, 1f);
		}
		if (timer > 0) {
			timer--;
		}
		if (timer == 0) {
			Destroy (this.gameObject);
		}
	}
}
