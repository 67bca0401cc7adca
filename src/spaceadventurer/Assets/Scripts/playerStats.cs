/*
 * Tracks the player's health, gold, experience, level and stats, and each frame handles death and
 * respawn, levelling, potion use, shop and inn purchases, and post-hit invincibility. On death, a
 * 90-frame countdown runs before the last town scene is reloaded, its music is started and the
 * player is moved to the inn door with a quarter of gold and experience removed. Enemy collisions
 * apply damage reduced by dexterity, knockback and an invincibility window that Update counts down
 * while toggling the sprite. Portal triggers set lastPortal, which Update reads to decide whether
 * the up key buys a potion or an inn rest.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class playerStats : MonoBehaviour
{
    public int maxHealth;
    public int health;
    public int gold;
    public int exp;
    public int lvl;
    public int str;
    public int mag;
    public int dex;
    public int maxPotions;
    public int potions;
    public int lastPortal;
    public string lastTown;
    public int statPoints;
    public int sealsBroken;
    private Rigidbody2D rb;
    public int knockback;
    private playerScript controlScript;
    public int knockbackTime;
    public int invincibleTimer;
    public int invincibleDuration;
    private SpriteRenderer SR;
    /// <summary>
    /// The value -1 means no death is pending; after death it counts down from 90, and reaching 0
    /// triggers the respawn block in Update.
    /// </summary>
    public int deadTimer = -1;
    bool dead;
    public bool plainsSeal;
    public bool woodsSeal;
    public bool beachSeal;
    public bool mountainSeal;
    AudioSource source;
    public AudioClip inn;
    public AudioClip purchase;
    public AudioClip potion;
    public AudioClip levelUp;
    public AudioClip damage;
    public AudioClip portalsound;
    public AudioClip babble;
    public AudioClip death;
    public AudioClip critsound;
    private cameraScript music;
    bool babbleflag;
    private GameObject shopText;

    void Start()
    {
        SR = GetComponent<SpriteRenderer>();
        rb = GetComponent<Rigidbody2D>();
        controlScript = GetComponent<playerScript>();   
        source = GetComponent<AudioSource>();
        music = GameObject.Find("Main Camera").GetComponent<cameraScript>();
        

    }

    // Update is called once per frame
    void Update()
    {
        

        if (health <= 0 && !dead) {
            controlScript.anim.SetTrigger("Dead");
            source.PlayOneShot(death);
            controlScript.controlTimer = 90;
            deadTimer = 90;
            dead = true;
        
        }

        if (deadTimer > 0) {
        deadTimer--;
        }

        if (deadTimer == 0) {
            dead = false;
            health = maxHealth;
            SceneManager.LoadScene(lastTown);

            if (lastTown == "Plains_Town") {
                music.playPlains();
            } 

            if (lastTown == "Woods_Town") {
                music.playWoods();
            } 

            if (lastTown == "Beach_Town") {
                music.playBeach();
            } 

            if (lastTown == "Mountain_Town") {
                music.playMountain();
            }  

            GameObject thisDoor = GameObject.Find("Inn Door");

            // deadTimer is reset to -1 only inside this branch, so if no Inn Door is found it
            // stays 0 and the respawn block runs again on the next frame.
            if (thisDoor != null) {
                gameObject.transform.position = thisDoor.transform.position;
                // This is true only when gold / 4 is above zero: 100 gold becomes 75, while 0 to 3
                // gold (for example 3 > 3 - 0 is false) is set to 0.
                if (gold > gold - gold / 4) {
                        gold -= gold / 4;
                    } else {
                        gold = 0;
                    }
                if (exp > exp - exp / 4) {
                        exp -= exp / 4;
                    } else {
                        exp = 0;
                    }
                deadTimer = -1;
            }
            
            
            
        }



        // The threshold grows with the square of the level, for example 360 exp at level 3.
        // LevelUp subtracts it, so surplus exp carries over, and at most one level is gained per
        // frame.
        if (exp >= lvl * lvl * 40) {
            LevelUp();
        }

        // A potion heals 40, and the clamp further down caps health at maxHealth. Setting
        // controlTimer to 40 blocks a further potion until it runs out.
        if (Input.GetKeyDown(KeyCode.L) && potions > 0 && health < maxHealth && controlScript.controlTimer <= 0) {
            controlScript.controlTimer = 40;
            controlScript.anim.SetTrigger("Potion");
            potions--;
            health += 40;
            source.PlayOneShot(potion);
        }

        if (health > maxHealth) {
            health = maxHealth;
        }

        if (potions > maxPotions) {
            potions = maxPotions;
        }

        if (Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.UpArrow)) {
            // Portal IDs 1999 and 2000 are what this code treats as the shop and the inn.
            if (lastPortal == 1999 && potions < maxPotions && gold >= 40) {
                gold -= 40;
                potions++;
                source.PlayOneShot(purchase);
            }

            if (lastPortal == 2000 && health < maxHealth && gold >= 30) {
                gold -= 30;
                health = maxHealth;
                source.PlayOneShot(inn);
            }
        }

        if (invincibleTimer > 0) {
            invincibleTimer--;

            // These compare an int to a double, so they match only when the product is a whole
            // number. With a duration of 50 the sprite reappears at 30, hides at 15, and shows
            // again at 0.
            if (invincibleTimer == invincibleDuration * 0.6) {
                    SR.enabled = true;
                }
                if (invincibleTimer == invincibleDuration * 0.3) {
                    SR.enabled = false;
                }

        }
        
        if (invincibleTimer == 0) {
                SR.enabled = true;
                // Setting the timer to -1 stops this block from running every frame.
                invincibleTimer = -1;
            }

        
        
    }

    void OnCollisionEnter2D(Collision2D col) {
        if (col.gameObject.tag == "Enemy" && health > 0 && invincibleTimer <= 0) {
            invincibleTimer = invincibleDuration;
            SR.enabled = false;
            source.PlayOneShot(damage);

            int damageTaken = col.gameObject.GetComponent<enemyStats>().atkPower;

            // Integer division applies here: an attack of 20 against dex 8 is reduced by 6 to 14.
            // Any damage that is fully absorbed still deals 1.
            if (dex * 3 / 4 < damageTaken) {
                damageTaken -= dex * 3 / 4;
            } else {
                damageTaken = 1;
            }
    
            health -= damageTaken;
            controlScript.controlTimer = knockbackTime;
            rb.velocity = new Vector2(0,0);

            // The push is always away from the enemy, and in the air it is 3/4 as strong
            // horizontally.
            if (gameObject.transform.position.x > col.transform.position.x) {
                if (controlScript.grounded) {
                    rb.AddForce(new Vector2(knockback, knockback / 2));
                } else {
                    rb.AddForce(new Vector2(knockback * 3 / 4, knockback / 2));
                }
                
            } else {

                if (controlScript.grounded) {
                    rb.AddForce(new Vector2(-knockback, knockback / 2));
                } else {
                    rb.AddForce(new Vector2(-knockback * 3 / 4, knockback / 2));
                }
            }

        }
    }

    void OnTriggerEnter2D(Collider2D col) {
        if (col.gameObject.tag == "Portal") {
            lastPortal = col.gameObject.GetComponent<portalScript>().portalID;
        }

        // babbleflag keeps the shop sound to one play per entry; leaving any trigger clears it.
        if (col.name == "Shop Door" && babbleflag == false) {
            babbleflag = true;
            source.PlayOneShot(babble);
        }

    }

    void OnTriggerExit2D(Collider2D col) {
        if (col.gameObject.tag == "Portal") {
            lastPortal = 0;
        }

        if (babbleflag) {
            babbleflag = false;
        }
    }

    public void portalSound() {
        source.PlayOneShot(portalsound);
    }

    public void critSound() {
        source.PlayOneShot(critsound);
    }

    /// <summary>
    /// Each level raises str, mag and dex by 1 and grants 2 stat points.
    /// </summary>
    void LevelUp() {
        source.PlayOneShot(levelUp);
        exp -= lvl * lvl * 40;
        lvl += 1;
        str += 1;
        mag += 1;
        dex += 1;
        statPoints += 2;
    }
}
