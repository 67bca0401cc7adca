/*
 * Holds an enemy's health and defences and applies player hits. On a strength or magic hitbox
 * trigger, damage comes from the player's stat minus this enemy's defence. DeathCheck then pays
 * out gold and experience, and either marks a seal broken or resets the enemy for its spawner.
 */
using UnityEngine;

public class enemyStats : MonoBehaviour {
    public int maxHealth;
	public int health;
	public int atkPower;
	public int strDef;
	public int magDef;
	public int goldGiven;
	public int expGiven;
	playerStats player;
	Rigidbody2D rb;
	public int knockback;
	enemySpawner spawner;
	public bool sealBroken;
    AudioSource source;
    public AudioClip damage;

	// Use this for initialization
	void Start () {
        source = this.gameObject.GetComponent<AudioSource>();
		health = maxHealth;
		player = GameObject.Find ("Player").GetComponent<playerStats>();
		rb = GetComponent<Rigidbody2D>();
		// Seals and cloned pillars skip this step, so their spawner stays null.
		if ((gameObject.tag != "Seal") && (gameObject.name != "Fire Pillar(Clone)") && (gameObject.name != "Earth Pillar(Clone)")) {
			spawner = transform.parent.GetComponent<enemySpawner> ();
			spawner.childObject = this.gameObject;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	void OnTriggerEnter2D (Collider2D col) {

		if (col.tag == "playerStrHitbox") {
			if (gameObject.tag != "Seal" && spawner != null) {
                spawner.GetComponent<enemySpawner>().playDamageSound();
            }
			// Dexterity is a crit chance in percent. With dex 20 and str 15 against strDef 5, a
			// roll of 0.2 or below deals 20 damage and any higher roll deals 10. If str does not
			// exceed strDef, the hit deals 1.
			float dexMod = player.dex;
			if (player.str > strDef) {
                if (dexMod / 100 < Random.value) {
                    health -= (player.str - strDef);
                }
                else {
                    health -= (2 * (player.str - strDef));
                    player.critSound();
                }
			}
			else {
				health--;
			}

			// Velocity is zeroed first, so the knockback away from the hitbox and upward is the
			// same however the enemy was moving.
			if (gameObject.tag != "Seal") {
				rb.velocity = new Vector2 (0, 0);
				if (gameObject.transform.position.x > col.transform.position.x) {
					rb.AddForce (new Vector2 (knockback, knockback));
				} else {
					rb.AddForce (new Vector2 (-knockback, knockback));
				}
			}
		}

        if (col.tag == "playerMagHitbox")
        {
            // Magic projectiles are removed on contact and give no knockback.
            Destroy(col.gameObject);
			if (gameObject.tag != "Seal" && spawner != null) {
                spawner.GetComponent<enemySpawner>().playDamageSound();
            }
			float dexMod = player.dex;
            if (player.mag > magDef)
            {
                if (dexMod / 100 < Random.value) {
                    health -= (player.mag - magDef);
                }
                else {
                    health -= (2 * (player.mag - magDef));
                    player.critSound();
                }
            }
            else
            {
                health--;
            }
        }

		DeathCheck ();
	}

	void DeathCheck() {
		if (health <= 0) {
			player.gold = player.gold + goldGiven;
			player.exp = player.exp + expGiven;
			if (gameObject.tag == "Seal") {
				sealBroken = true;
			}
			else if (gameObject.name != "Boss" && spawner != null) {
				health = maxHealth;
				spawner.respawnTimer = spawner.respawnTime;
				spawner.enemyActive = false;
				this.gameObject.transform.position = this.gameObject.transform.parent.position;
				this.gameObject.SetActive (false);
			}
		}
	}
}
