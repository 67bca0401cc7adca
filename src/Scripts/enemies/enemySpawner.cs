/*
 * Counts respawnTimer down once per frame, clamping it at zero. When the timer is zero and
 * enemyActive is false, it reactivates childObject.
 */
using UnityEngine;

public class enemySpawner : MonoBehaviour {
	public int respawnTime;
	public int respawnTimer;
	public bool enemyActive = true;
	public GameObject childObject;
    AudioSource source;
    public AudioClip damagesound;

	// Use this for initialization
	void Start () {
        source = this.gameObject.GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {

		// The check comes before the decrement, so a timer of 1 becomes 0 this frame and the enemy
		// reappears next frame.
		if (respawnTimer == 0 && !enemyActive) {
			enemyActive = true;
			childObject.SetActive (true);
		}

		if (respawnTimer > 0) {
			respawnTimer--;
		}

		if (respawnTimer < 0) {
			respawnTimer = 0;
		}

	}

    public void playDamageSound() {
        // Stops any current sound so the damage clip plays alone.
        source.Stop();
        source.PlayOneShot(damagesound);
    }
}
