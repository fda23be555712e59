/*
 * Moves the player, handles jumping and ladder climbing, and sets the walk and jump animation
 * flags. FixedUpdate reads input and sets horizontal velocity while no game-over flag is set.
 * Update applies the climbing speed that FixedUpdate last computed and starts jumps. Touching a
 * platform or ladder restores grounding.
 */
using UnityEngine;

public class playerMovement : MonoBehaviour
{
    public float jumpForce = 200.0f;
    public float moveSpeed = 5.0f;
    private Rigidbody2D _rigidbody2D;
    private float horizontalMovement;
    private float verticalMovement;
    private PlayerInteract pInteract;
    private bool grounded;
    private bool isJumping;

    public Vector3 playerPos;
    private Animator animator;

    void Awake()
    {
        // The Rigidbody2D, PlayerInteract and Animator must all sit on this same object.
        _rigidbody2D = GetComponent<Rigidbody2D>();
        pInteract = GetComponent<PlayerInteract>();
        animator = GetComponent<Animator>();

        grounded = true;
        animator.SetBool("isWalking", false);
        animator.SetBool("isJumping", false);
    }

    private void FixedUpdate()
    {
        if(pInteract.isGameOverW == false && pInteract.isGameOverL == false)
        {
            // GetAxis gives -1 to 1, so with moveSpeed 5 the player moves at up to 5 units per
            // second.
            horizontalMovement = Input.GetAxis("Horizontal") * moveSpeed;
            verticalMovement = Input.GetAxis("Vertical") * moveSpeed;
            // Keeps the current vertical velocity, so gravity and jumps are left untouched.
            _rigidbody2D.velocity = new Vector2(horizontalMovement, _rigidbody2D.velocity.y);

            // Since && binds tighter than ||, any horizontal input counts as walking. Vertical
            // input counts only while the contact is a Ladder.
            if(horizontalMovement != 0 || verticalMovement != 0 && pInteract.collisionObject != null && pInteract.collisionObject.tag == "Ladder")
            {
                animator.SetBool("isWalking", true);
            }

            else
            {
                animator.SetBool("isWalking", false);
            }

            if(isJumping == true)
            {
                animator.SetBool("isJumping", true);
            }
            else
            {
                animator.SetBool("isJumping", false);
            }

            if(horizontalMovement < 0f)
            {
                // Faces left by turning 180 degrees about Y. Zero input keeps the last facing.
                transform.localRotation = Quaternion.Euler(0, 180, 0);
            }
            else if(horizontalMovement > 0f)
            {
                transform.localRotation = Quaternion.Euler(0, 0, 0);
            } 
        }        
    }

    // Update is called once per frame
    void Update()
    {
        playerPos = transform.position;

        if(pInteract.canClimb == true)
        {
            // Uses verticalMovement from the latest FixedUpdate, so climbing speed follows the
            // same axis scaling as walking.
            _rigidbody2D.velocity = new Vector2(_rigidbody2D.velocity.x, verticalMovement);
            // Hides the ladder's first child when S is pressed or W is held. PlayerInteract shows
            // it again when the player leaves the ladder.
            if(Input.GetKeyDown(KeyCode.S) || Input.GetKey(KeyCode.W))
            {
                pInteract.ladderChildActive(false);
            }
        }

        if(Input.GetKeyDown(KeyCode.Space))
        {
            if(grounded == true)
            {
                // Jumps only from the ground. grounded stays false until the next platform or
                // ladder contact, which blocks a second jump in the air.
                _rigidbody2D.AddForce(new Vector2(0f, jumpForce));
                grounded = false;
            }

            // Set even when airborne, so any Space press turns on the jump animation until the
            // player lands.
            isJumping = true;

        }

    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.tag == "Platform" || collision.gameObject.tag == "Ladder")
        {
            grounded = true;
            isJumping = false;
            
        }
    }
}
