/*
 * Runs the boss fight. The boss cycles through four waypoints, swaps between fire and earth forms
 * on a timer, and spawns a pillar of the current form under the player at intervals. Its move,
 * form and attack counters tick only while the pause menu is not paused, and all of this stops
 * once enemyStats health reaches zero. After that, deathTimer flashes the sprite, and below zero
 * it calls portalManager.BeatGame.
 */
using UnityEngine;
using UnityEngine.UI;

public class bossBehavior : MonoBehaviour {
	public Animator anim;
	public bool fireState;
	public int timer;
	public int changeTime;

    AudioSource source;

    public Transform loc1;
	public Transform loc2;
	public Transform loc3;
	public Transform loc4;

	public int moveTimer;
	public int moveCycle;
	public int moveSpeed;

    GameObject player;

    public int attackTimer;
    public int attackDelay;
	public GameObject firePillar;
	public GameObject earthPillar;

    int strDefSwap;
    int magDefSwap;

    enemyStats enemyStats;
    public int deathTimer = 240;
    portalManager portalManager;
    pauseScript pause;

    SpriteRenderer SR;
    public Slider hpBar;

	// Use this for initialization
	void Start () {
        portalManager = GameObject.Find("portalManager").GetComponent<portalManager>();
        pause = GameObject.Find("PauseMenu").GetComponent<pauseScript>();
        anim = GetComponent<Animator>();
        source = GetComponent<AudioSource>();

        moveTimer = moveCycle;

		attackTimer = attackDelay;

        player = GameObject.Find("Player");

        enemyStats = this.gameObject.GetComponent<enemyStats>();
        SR = this.gameObject.GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
        hpBar.value = enemyStats.health;
        if (!pause.paused) {
            moveTimer--;
            timer--;
            attackTimer--;
        }
        if (enemyStats.health > 0) {
            if (timer <= 0) {
                // Each form change swaps the two defences, so strDef 10 and magDef 2 become 2 and
                // 10.
                timer = changeTime;
                anim.SetTrigger("changeState");
                fireState = !fireState;

                strDefSwap = enemyStats.strDef;
                magDefSwap = enemyStats.magDef;

                enemyStats.strDef = magDefSwap;
                enemyStats.magDef = strDefSwap;
            }
            if (attackTimer <= 0) {
                createPillar();
                attackTimer = attackDelay;
            }

            // moveCycle is split into quarters. With a cycle of 200, the boss heads to loc1 above
            // 150, loc2 between 150 and 100, loc3 between 100 and 50, and loc4 below 50; at
            // exactly 150, 100 or 50 it does not move that frame.
            if (moveTimer > (moveCycle - (moveCycle / 4))) {
                this.gameObject.transform.position = Vector3.MoveTowards(this.gameObject.transform.position, loc1.transform.position, (moveSpeed * Time.deltaTime));

            }
            if (moveTimer < (moveCycle - (moveCycle / 4)) && moveTimer > (moveCycle - (moveCycle / 2))) {
                this.gameObject.transform.position = Vector3.MoveTowards(this.gameObject.transform.position, loc2.transform.position, (moveSpeed * Time.deltaTime));
            }
            if (moveTimer < (moveCycle - (moveCycle / 2)) && moveTimer > (moveCycle - 3 * (moveCycle / 4))) {
                this.gameObject.transform.position = Vector3.MoveTowards(this.gameObject.transform.position, loc3.transform.position, (moveSpeed * Time.deltaTime));
            }
            if (moveTimer < (moveCycle - 3 * (moveCycle / 4))) {
                this.gameObject.transform.position = Vector3.MoveTowards(this.gameObject.transform.position, loc4.transform.position, (moveSpeed * Time.deltaTime));
            }
            // The reset comes after the movement checks, so the loc4 branch still runs on the
            // frame the timer hits zero.
            if (moveTimer <= 0) {
                moveTimer = moveCycle;
            }

            if (player.transform.position.x > this.gameObject.transform.position.x) {
                transform.localScale = new Vector3(-1f, 1f, 1f);
            }

            else if (player.transform.position.x < this.gameObject.transform.position.x) {
                transform.localScale = new Vector3(1, 1f, 1f);
            }
        }
        if (enemyStats.health <= 0 && !pause.paused) {
            deathTimer--;
        }
        // From 240 the sprite hides on the first death frame, then toggles at 220, 200, 180, 160,
        // 140, 120, 100 and 90, ending hidden; each check matches only on its exact value.
        if (deathTimer == 239) {
            SR.enabled = false;
        }
        if (deathTimer == 220) {
            SR.enabled = true;
        }
        if (deathTimer == 200) {
            SR.enabled = false;
        }
        if (deathTimer == 180) {
            SR.enabled = true;
        }
        if (deathTimer == 160) {
            SR.enabled = false;
        }
        if (deathTimer == 140) {
            SR.enabled = true;
        }
        if (deathTimer == 120) {
            SR.enabled = false;
        }
        if (deathTimer == 100) {
            SR.enabled = true;
        }
        if (deathTimer == 90) {
            SR.enabled = false;
        }
        if (deathTimer < 0) {
            portalManager.BeatGame();
        }
    }

    public void createPillar() {
        // Pillars appear at the player's x at a fixed height of -1.6.
        Vector3 pillarPos = new Vector3(player.transform.position.x, -1.6f);
		if (fireState) {
			Instantiate (firePillar, pillarPos, gameObject.transform.rotation);
		}

		if (!(fireState)) {
			Instantiate (earthPillar, pillarPos, gameObject.transform.rotation);
		}
    }
}
