/*
 * Controls the player while PlayerState reports health above zero and movement allowed. It reads
 * the arrow keys, builds up run speed, flips the sprite, checks for ground and ladders, and
 * handles jump, double jump, climbing and slide, feeding the Animator as it goes. When dontMove is
 * set, horizontal speed drops to zero and the animator stops. Health reaching zero, or falling
 * below View's lower bound, calls dead() once; dead() marks PlayerState dead and fallen. Enemy and
 * lava triggers each cost one health point.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CharacterBehavior : MonoBehaviour
{
    private float horizontalSpeed;
    private float verticalSpeed = 12f;
    private float jumpSpeed = 18f;
    private float slideSpeed = 20f;
    private float speedUpTimer;
    private float x;
    private float y;

    public Rigidbody2D rigidBody2D;
    public BoxCollider2D regularCollider;
    public BoxCollider2D slideCollider;
    public PlayerState playerState;
    public Panel panel;
    public View view;
    public Animator animator;
    /// <summary>
    /// Tracks which way the sprite faces; Flip keeps it in step with the sign of localScale.x, and
    /// slide() uses it to pick the push direction.
    /// </summary>
    private bool facingRight = true;

    private float inputHorizontal;
    private float inputVertical;

    private bool grounded;
    public LayerMask Ladder;
    float distance = 1f;
    private bool isClimbing;

    private bool canDoubleJump;
    private bool isFalling;
    /// <summary>
    /// One-shot guard that stays true until dead() has run, so death handling, whether from health
    /// loss or from a fall, happens only once.
    /// </summary>
    private bool isDeathSoundPlaying = true;
    private bool isSliding;
    private float lastTime = -1f;

    void Start()
    {
        rigidBody2D = GetComponent<Rigidbody2D>();
        FindObjectOfType<AudioManager>().Play("Theme");

    }

    void Update()
    {
        if (playerState.getHealthPoint() > 0 && !playerState.getDontMove())
    	{
            // Exactly one arrow key held (XOR) builds speed; neither or both resets run speed to
            // 10, jump force to 18 and the timer to 0.
            if (Input.GetKey(KeyCode.RightArrow) ^ Input.GetKey(KeyCode.LeftArrow))
            {
                setSpeed();
            }
            else
            {
                speedUpTimer = 0;
                horizontalSpeed = 10f;
                jumpSpeed = 18;
            }    
            // The raw axis is -1, 0 or 1, so horizontal velocity is exactly plus or minus
            // horizontalSpeed, or zero, while the vertical part is left to physics.
            float horizontal = Input.GetAxisRaw("Horizontal");
            rigidBody2D.velocity = new Vector2(horizontal * horizontalSpeed, rigidBody2D.velocity.y);
            animator.enabled = true;
            animator.SetFloat("HorizontalSpeed", Mathf.Abs(rigidBody2D.velocity.x));

            // Called directly each frame with the input sign to turn the sprite toward the
            // direction of travel.
            FixedUpdate(horizontal);


            // Ladder check: a ray of length distance (1 unit) cast straight up from the player
            // against the Ladder layer mask.
            RaycastHit2D ladder = Physics2D.Raycast(transform.position, Vector2.up, distance, Ladder);
            // Refreshed before the jump test so that grounded and canDoubleJump reflect this
            // frame.
            isGrounded();


            if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.UpArrow))
            {
                // A grounded jump leaves the double jump available; a jump in the air uses it up
                // until isGrounded finds ground again.
                if (grounded || canDoubleJump)
                {
                    Jump();
                }
            }
            if (ladder.collider != null)
            {
                // Climbing starts only on Up while the ladder ray hits; the same key press also
                // reaches the jump test above.
                if (Input.GetKeyDown(KeyCode.UpArrow))
                {
                    isClimbing = true;
                }
                animator.SetBool("Jump", false);
                animator.SetBool("DoubleJump", false);
            }
            else
            {
                isClimbing = false;
            }
            animator.SetBool("Climbing", isClimbing);
            if (isClimbing)
            {
                inputVertical = Input.GetAxisRaw("Vertical");
                // While climbing, vertical velocity comes straight from input and gravity is
                // switched off below, so the player holds still when no vertical key is pressed.
                rigidBody2D.velocity = new Vector2(horizontal * horizontalSpeed, inputVertical * verticalSpeed);
                // Pressing down while standing on ground leaves the ladder.
                if(inputVertical< 0 && grounded)
                {
                    isClimbing = false;
                }
                animator.SetFloat("VerticalSpeed", Mathf.Abs(rigidBody2D.velocity.y));
                Debug.Log("verticalSpeed = " + rigidBody2D.velocity.y);
                rigidBody2D.gravityScale = 0;
            }
            else
            {
                rigidBody2D.gravityScale = 4;
                animator.SetFloat("VerticalSpeed", 0);
            }

            // Sliding needs a horizontal speed above the base of 10, which only setSpeed produces,
            // so the player must be holding a single direction.
            if (Input.GetKeyDown(KeyCode.DownArrow) && Mathf.Abs(rigidBody2D.velocity.x) > 10f)
            {                   
                slide();
            }
            testFall();
        }
        else if(playerState.getDontMove())
        {
            horizontalSpeed = 0;
            rigidBody2D.velocity = new Vector2(inputHorizontal * horizontalSpeed, rigidBody2D.velocity.y);
            animator.enabled = false;
        }
        // This check sits outside the movement branch, so death is still handled while frozen; the
        // flag limits it to one call.
        if (isDeathSoundPlaying && playerState.getHealthPoint() <= 0)
        {
            dead();
            isDeathSoundPlaying = false;
        }
    }

    /// <summary>
    /// Switches to the slide collider, pushes the body with a force of slideSpeed in the facing
    /// direction, and has StopSlide switch the colliders back after 0.8 s.
    /// </summary>
    public void slide()
    {
        isSliding = true;
        animator.SetBool("IsSlide", true);
        regularCollider.enabled = false;
        slideCollider.enabled = true;
        if (facingRight)
        {
            rigidBody2D.AddForce(Vector2.right * slideSpeed);
            Debug.Log("add force r");
        }
        else
        {
            rigidBody2D.AddForce(Vector2.left * slideSpeed);
            Debug.Log("add force l");
        }
        StartCoroutine(StopSlide(0.8f));
    }

    public void FixedUpdate(float h)
    {
        if (h > 0 && !facingRight)
        {
            Flip();
        }
        else if (h < 0 && facingRight)
        {
            Flip();
        }
    }

    public void testFall()
    {
        // Dropping below the view's lower bound counts as a fall; isFalling makes dead() play the
        // fall sound instead of the death sound.
        if (transform.position.y < view.getyMin())
        {
            Debug.Log("You are fallen !");
            Debug.Log("yMin= " + view.getyMin());
            isFalling = true;
            if (isDeathSoundPlaying)
            {
                dead();
                isDeathSoundPlaying = false;
            }
        }
    }

    public void Flip()
    {
        facingRight = !facingRight;
        Vector3 theScale = transform.localScale;
        theScale.x *= -1;
        transform.localScale = theScale;
    }

    public bool isGrounded()
    {
        Vector3 lineCastPos = transform.position + Vector3.down * 3.6f;
        grounded = Physics2D.Linecast(transform.position, lineCastPos, 1 << LayerMask.NameToLayer("Ground"));
        if (grounded)
        {
            canDoubleJump = true;
            animator.SetBool("Jump", false);
            animator.SetBool("DoubleJump", false);
        }
        animator.SetBool("Grounded", grounded);
        return grounded;
    }

    /// <summary>
    /// Speed rises with the time a direction is held. After 0.5 s horizontalSpeed is 10 + 10 × 0.5
    /// = 15 and jumpSpeed is 18 + 4 × 0.5 = 20. Each value reaches its cap at about 1 s (20 and
    /// 22), and later calls hold it there. RunMultiplier is speed / 20, so 0.5 at walking pace and
    /// 1 at full run.
    /// </summary>
    public void setSpeed()
    {
        speedUpTimer += Time.deltaTime;
        horizontalSpeed = (horizontalSpeed < 20f) ? 10f + 10f * (speedUpTimer) : 20f;
        animator.SetFloat("RunMultiplier", horizontalSpeed / 20);
        jumpSpeed = (jumpSpeed < 22f) ? 18f + 4 * (speedUpTimer) : 22f;
    }
    public void Jump()
    {
        rigidBody2D.AddForce(transform.up * jumpSpeed, ForceMode2D.Impulse);
        animator.SetBool("Jump", true);
        FindObjectOfType<AudioManager>().Play("Jump");
        if (!grounded)
        {
            canDoubleJump = false;
            animator.SetBool("DoubleJump", true);
        }
    }

    /// <summary>
    /// Each tag is tested on its own. "ColliderDestroy" removes the parent of the trigger, while
    /// enemy and lava triggers cost one health point each and play their own animation and sound.
    /// </summary>
    public void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.gameObject.CompareTag("ColliderDestroy"))
        {
            Debug.Log("Destroy Enemy");
            Destroy(collider.transform.parent.gameObject);
        }
        if (collider.gameObject.CompareTag("ColliderEnemy"))
        {
            Debug.Log("Collision with Enemy");
            playerState.setHealthPoint(playerState.getHealthPoint() - 1);
            animator.SetTrigger("HitEnemy");
            FindObjectOfType<AudioManager>().Play("HitEnemy");
        }
        if (collider.gameObject.CompareTag("Lava"))
        {
            Debug.Log("Collision with lava");
            playerState.setHealthPoint(playerState.getHealthPoint() - 1);
            animator.SetTrigger("HitLava");
            FindObjectOfType<AudioManager>().Play("HitLava");
        }

    }

    /// <summary>
    /// Also sets PlayerState's isFall flag, which Pause.Update watches to show the replay screen;
    /// the sound played depends on whether death came from a fall.
    /// </summary>
    public void dead()
    {
        animator.SetBool("Dead", true);
        Debug.Log("You are Dead !");
        playerState.setDead(true);
        if (isFalling)
        {
            FindObjectOfType<AudioManager>().Play("Fall");
            StartCoroutine(Fall(4f));
        }
        else
        {
            FindObjectOfType<AudioManager>().Play("PlayerDeath");
            StartCoroutine(DeathSound(4f));
        }
        playerState.setIsFall(true);
    }

    /// <summary>
    /// Each audio helper below, except HitAudio, plays only while its matching state flag holds.
    /// </summary>
    public void footstepAudio()
    {
        if (grounded == true)
        {
            FindObjectOfType<AudioManager>().Play("PlayerFootstep");
        }
    }
    public void ladderAudio()
    {
        if(isClimbing == true)
        {
            FindObjectOfType<AudioManager>().Play("Ladder");
        }
    }
    public void slideAudio()
    {
        if (isSliding == true)
        {
            FindObjectOfType<AudioManager>().Play("Slide");
        }
    }
    public void HitAudio()
    {
        FindObjectOfType<AudioManager>().Play("Hit");
    }

    IEnumerator DeathSound(float delay)
    {
        yield return new WaitForSeconds(delay);
    }

    IEnumerator Fall(float delay)
    {
        yield return new WaitForSeconds(delay);
    }
    IEnumerator StopSlide(float delay)
    {
        yield return new WaitForSeconds(delay);
        isSliding = false;
        animator.SetBool("IsSlide", false);
        regularCollider.enabled = true;
        slideCollider.enabled = false;
    }


    /// <summary>
    /// Reads the current world position on every call; the x and y fields only keep the last value
    /// read.
    /// </summary>
    public float getPositionX()
    {
        x = transform.position.x;
        return x;
    }
    public float getPositionY()
    {
        y = transform.position.y;
        return y;
    }
}
