using UnityEngine;

//destroys the enemy bullets after a certain amount of time 
public class pearlBehavior : MonoBehaviour {
	int timer = 65;


	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		timer--;
		if (timer <= 0) {
			Destroy (this.gameObject);
		}
	}

	void OnCollisionEnter2D (Collision2D col) {
		if (col.gameObject.tag == "ground" || col.gameObject.tag == "Player") {
			Destroy (this.gameObject);
		}
	}
}
