/*
 * Ties a breakable seal to one of four player flags chosen by sealID (1 plains, 2 beach, 3 woods,
 * 4 mountain). The seal removes itself at start if its flag is already set. Once its enemyStats
 * reports sealBroken, it sets that flag and destroys itself. Player hitboxes hide its sprite
 * briefly on each hit.
 */
using UnityEngine;

public class sealScript : MonoBehaviour {
	private playerStats player;
	public int sealID;
	private enemyStats enemy;
	public GameObject bossPortal;
	private SpriteRenderer SR;
	private int timer;

	// Use this for initialization
	void Start () {
		SR = GetComponent<SpriteRenderer> ();
		player = GameObject.Find ("Player").GetComponent<playerStats> ();
		enemy = GetComponent<enemyStats> ();
		if (player.plainsSeal && sealID == 1) {
			Destroy (this.gameObject);
		}
		if (player.beachSeal && sealID == 2) {
			Destroy (this.gameObject);
		}
		if (player.woodsSeal && sealID == 3) {
			Destroy (this.gameObject);
		}
		if (player.mountainSeal && sealID == 4) {
			Destroy (this.gameObject);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (enemy.sealBroken) {
			if (sealID == 1) {
				player.plainsSeal = true;
			}
			if (sealID == 2) {
				player.beachSeal = true;
			}
			if (sealID == 3) {
				player.woodsSeal = true;
			}
			if (sealID == 4) {
				player.mountainSeal = true;
				// Seal 4 activates the boss portal before rerunning its check, because sealCheck
				// can only deactivate it, here when any of the four flags is still false.
				bossPortal.SetActive (true);
				bossPortal.GetComponent<portalScript> ().sealCheck ();
			}
			Destroy (this.gameObject);
		}
		if (timer > 0) {
			timer--;
		}
		if (timer == 0) {
			SR.enabled = true;
		}
	}
	void OnTriggerEnter2D(Collider2D col){
		if (col.tag == "playerMagHitbox" || col.tag == "playerStrHitbox") {
			SR.enabled = false;
			// Update counts this down one per frame and shows the sprite at zero; a new hit
			// restarts the count.
			timer = 10;
			}
	}
}
