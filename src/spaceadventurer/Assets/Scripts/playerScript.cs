/*
 * Runs the player each frame: it reads keyboard input to jump, run, face the direction of travel,
 * swing a sword hitbox and fire a magic projectile, with a sound for each. Two frame-counting
 * timers gate these actions: controlTimer locks movement, facing and attacks while nonzero, and
 * magicTimer limits magic casts. Arrow, B and A presses also advance a cheat counter, and a
 * completed sequence lets 1, 2 or 3 edit playerStats.
 */
using UnityEngine;

public class playerScript : MonoBehaviour
{
    private Rigidbody2D rb;
    public int jumpForce;
    public float moveSpeed;
    private Vector2 input; 
    public Transform groundCheck;
    public LayerMask groundLayer;
    public bool grounded = true;
    public GameObject hitbox;
    public int swordAttackDelay;
    public int magicAttackDelay;
    public int controlTimer;
    int magicTimer;
    public Rigidbody2D projectile;
    public Rigidbody2D spawn;
    public bool paused;
    public GameObject pauseMenu;
    public Animator anim;
    AudioSource source;
    public AudioClip jump;
    public AudioClip swordAttack;
    public AudioClip magicAttack;
    public AudioClip pause;
    public AudioClip cheatsound;
    private playerStats stats;
    /// <summary>
    /// Steps through Up, Up, Down, Down, Left, Right, Left, Right, B, A; a wrong key among these
    /// resets it to 0, and 10 means the sequence is complete.
    /// </summary>
    public int cheat;

    void Start()
    {   
        stats = GetComponent<playerStats>();
        // The timer drops by one per frame, so controls stay locked for the first 30 frames.
        controlTimer = 30;
        rb = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        // Keeps the player object alive across scene loads.
        DontDestroyOnLoad(gameObject);
        source = GetComponent<AudioSource>();
        grounded = Physics2D.OverlapCircle(groundCheck.position, 0.1f, groundLayer);
    }

    // Update is called once per frame
    void Update()
    {

        if (Input.GetKeyDown(KeyCode.UpArrow)) {
            if (cheat == 0) {
                cheat = 1;
            } else if (cheat == 1) {
                cheat = 2;
            } else {
                cheat = 0;
            }
        }

        if (Input.GetKeyDown(KeyCode.DownArrow)) {
            if (cheat == 2) {
                cheat = 3;
            } else if (cheat == 3) {
                cheat = 4;
            } else {
                cheat = 0;
            }
        }

        if (Input.GetKeyDown(KeyCode.LeftArrow)) {
            if (cheat == 4) {
                cheat = 5;
            } else if (cheat == 6) {
                cheat = 7;
            } else {
                cheat = 0;
            }
        }

        if (Input.GetKeyDown(KeyCode.RightArrow)) {
            if (cheat == 5) {
                cheat = 6;
            } else if (cheat == 7) {
                cheat = 8;
            } else {
                cheat = 0;
            }
        }

        if (Input.GetKeyDown(KeyCode.B)) {
            if (cheat == 8) {
                cheat = 9;
            } else {
                cheat = 0;
            }
        }
        
        if (Input.GetKeyDown(KeyCode.A)) {
            if (cheat == 9) {
                cheat = 10;
            } else {
                cheat = 0;
            }
        }

        // Each reward resets cheat, so the next reward needs the whole sequence entered again.
        if (Input.GetKeyDown(KeyCode.Alpha1) && cheat == 10) {
            cheat = 0;
            source.PlayOneShot(cheatsound);
            stats.plainsSeal = true;
            stats.beachSeal = true;
            stats.mountainSeal = true;
            stats.woodsSeal = true;
        }

        if (Input.GetKeyDown(KeyCode.Alpha2) && cheat == 10) {
            cheat = 0;
            source.PlayOneShot(cheatsound);
            stats.exp += 5000;
        }

        if (Input.GetKeyDown(KeyCode.Alpha3) && cheat == 10) {
            cheat = 0;
            source.PlayOneShot(cheatsound);
            stats.gold += 1000;

        }


            
        grounded = Physics2D.OverlapCircle(groundCheck.position, 0.1f, groundLayer);
        anim.SetBool("Grounded", grounded);

        if (Input.GetKeyDown(KeyCode.Space) && grounded) {
            source.PlayOneShot(jump);
            rb.velocity = new Vector2(rb.velocity.x, jumpForce);
        }


        // Only x velocity is set, and only while a key is held; nothing here zeroes it on release.
        // The arrow keys and A that the cheat uses also move the player.
        if ((Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow)) && controlTimer == 0) {
            rb.velocity = new Vector2(moveSpeed, rb.velocity.y);
        }   

        if ((Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow)) && controlTimer == 0) {
            rb.velocity = new Vector2(-moveSpeed, rb.velocity.y);
        }

        anim.SetFloat("Speed", Mathf.Abs(GetComponent<Rigidbody2D>().velocity.x));



        // At zero horizontal speed the previous facing is kept.
        if (rb.velocity.x > 0 && controlTimer == 0) {
            transform.localScale = new Vector3(1,1,1);
        } else if (rb.velocity.x < 0 && controlTimer == 0) {
            transform.localScale = new Vector3(-1,1,1);
        }

           


        if (Input.GetKeyDown(KeyCode.J) && controlTimer == 0) {
            anim.SetTrigger("sAttack");
            hitbox.SetActive(true);
            source.PlayOneShot(swordAttack);
            controlTimer = swordAttackDelay;
            
        }

        // Integer division: with swordAttackDelay 50 this matches at 10, which is reached 40
        // frames after the swing, so the hitbox is active for four fifths of the lock.
        if (controlTimer == swordAttackDelay / 5) {
            hitbox.SetActive(false);
        }

        if (Input.GetKeyDown(KeyCode.K) && controlTimer == 0 && magicTimer == 0) {
            anim.SetTrigger("mAttack");
            // Controls lock for swordAttackDelay frames, and magicTimer alone decides when the
            // next cast is allowed.
            controlTimer = swordAttackDelay;
            magicTimer = magicAttackDelay;
            source.PlayOneShot(magicAttack);
        }

        // The timer is set and then decremented in the same frame, so it equals magicAttackDelay -
        // 18 on the 18th frame after the press.
        if (magicTimer == magicAttackDelay - 18) {
            Instantiate(projectile, spawn.transform.position, spawn.transform.rotation);
        }

        

        // Decrements come after all checks, so a timer set this frame is first compared at its
        // full value.
        if (controlTimer > 0) {
            controlTimer--;
        }


        if (controlTimer < 0) {
            controlTimer = 0;
        }

        if (magicTimer > 0) {
            magicTimer--;
        }

        if (magicTimer < 0) {
            magicTimer = 0;
        }
            

       
    }

    public void pauseSound() {
        source.PlayOneShot(pause);
    }

}
