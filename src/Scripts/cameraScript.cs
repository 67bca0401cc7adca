/*
 * Makes the camera follow the player and switch the area music. The object persists across scenes.
 * Update moves it up to one unit per frame toward a point one unit above the player. Each play
 * method stops the shared AudioSource, sets a volume and starts its own clip.
 */
using UnityEngine;

public class cameraScript : MonoBehaviour
{
	public GameObject player;
    AudioSource source;

    public AudioClip fields;
    public AudioClip woods;
    public AudioClip mountain;
    public AudioClip beach;
    public AudioClip bossArea;
    public AudioClip boss;

	// Use this for initialization
	void Start ()
	{
		DontDestroyOnLoad (gameObject);
        player = GameObject.Find("Player");
        source = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// A z of -10 keeps the camera in front of the 2D scene while x and y track the player.
		Vector3 playerPos = new Vector3 (player.transform.position.x, player.transform.position.y + 1, -10f);
		if (GameObject.Find ("Player") != null) {
			transform.position = Vector3.MoveTowards (transform.position, playerPos, 1f);
		}
	}

    public void playPlains() {
        source.Stop();
        source.volume = 0.8F;
        source.clip = fields;
        source.Play();
    }

    public void playWoods() {
        source.Stop();
        source.volume = 0.85F;
        source.clip = woods;
        source.Play();
    }

    public void playBeach() {
        source.Stop();
        source.volume = 0.85F;
        source.clip = beach;
        source.Play();
    }

    public void playMountain() {
        source.Stop();
        source.volume = 0.85F;
        source.clip = mountain;
        source.Play();
    }

    public void playBossArea() {
        source.Stop();
        source.volume = 0.85F;
        source.clip = bossArea;
        source.Play();
    }

    public void playBoss() {
        source.Stop();
        // The boss track is the only one at full volume; plains uses 0.8 and the other areas 0.85.
        source.volume = 1.0F;
        source.clip = boss;
        source.Play();
    }
}
