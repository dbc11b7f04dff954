/*
 * Drives a 2D character every physics step. It probes the ground with a circle and each side with
 * a box, sets horizontal velocity from the input axes, and caps fall speed while the character
 * slides down a wall. It also flips the sprite holder to face the input and applies a ground jump
 * or a wall jump while space is held. Animator parameters mirror grounded state, vertical speed,
 * horizontal input and wall sliding. The first AudioSource on the object plays footsteps only
 * while the character is grounded with horizontal input, and the walkAudio state behaviour calls
 * the same check.
 */
using UnityEngine;

public class Movement3 : MonoBehaviour 
{
    public float vspeed;
    public float hspeed;
    public bool facingRight = true;

    /// <summary>
    /// Used only in Start to derive the ground jump speed vspeed.
    /// </summary>
    public int jumpHeight;

    public Vector2 wallJumpClimb; // SpeedX : leapAway; SpeedY : climbUp
    public Vector2 wallJumpOff; // SpeedX : leapOff; SpeedY : jumpUp
    public Vector2 wallLeap; // SpeedX : leapToTheOtherWall; SpeedY : climbFromTheOtherWallToNextSide

    public GameObject charSprites;

    Animator anim;

    public bool jumping;
    /// <summary>
    /// jumpTime counts up while jumping is true, and jumpTimer is the duration at which both reset.
    /// </summary>
    public float jumpTime;
    public float jumpTimer;
    
    public bool grounded;

    public float groundRadius = 0.5f;
    public float wallRadius = 0.5f;

    public bool wallSliding;
    public float wallSlideSpeedMax = 3;
    public float wallStickTime = .25f;
    public float timeToJumpApex = .4f;

    public bool wallgrabLeft;
    public bool wallgrabRight;

    public Transform groundCheck;
    public Transform leftWallCheck;
    public Transform leftWallCheck_B;
    public Transform rightWallCheck;
    public Transform rightWallCheck_B;
    public LayerMask whatIsGround;
    public LayerMask whatIsWall;

    public AudioClip walkAudio;
    public Vector2 input; // storing inputs

    AudioSource[] playerAudios; // AudioSource Order: walkSound - 0

    void Start()
    {
        anim = GetComponent<Animator>();
        // Solves v = sqrt(2gh) for the launch speed that reaches jumpHeight, plus a small margin.
        // With gravity y = -9.81 and jumpHeight 2: sqrt(39.24) ≈ 6.26, plus 0.1 gives 6.36.
        vspeed = Mathf.Sqrt(-2 * Physics.gravity.y * jumpHeight) + 0.1f;

        // Index 0 is whichever AudioSource comes first on the object, so the component order
        // matters.
        playerAudios = GetComponents<AudioSource>();
    }

    void Update()
    {
        
    }

	void FixedUpdate()
    {
        // Read before the wall probes below refresh wallgrabLeft, so it reflects the previous
        // step: -1 for a wall on the left, otherwise 1, including when no wall is touched.
        int wallXdirection = wallgrabLeft ? -1 : 1;
        
        grounded = Physics2D.OverlapCircle(groundCheck.position, groundRadius, whatIsGround);
        anim.SetBool("isGrounded", grounded);
        // OverlapArea treats the two transforms as opposite corners of the box it tests.
        wallgrabLeft = Physics2D.OverlapArea(leftWallCheck.position, leftWallCheck_B.position, whatIsWall);
        wallgrabRight = Physics2D.OverlapArea(rightWallCheck.position, rightWallCheck_B.position, whatIsWall);

        input = new Vector2(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"));

        anim.SetFloat("VspeedFloat", GetComponent<Rigidbody2D>().velocity.y);

        // Away from both walls, x velocity follows input x times hspeed and the vertical speed is
        // kept.
        if (!wallgrabLeft && !wallgrabRight) {
            // normal movement in ground mode
            GetComponent<Rigidbody2D>().velocity = new Vector2(input.x*hspeed, GetComponent<Rigidbody2D>().velocity.y);    
            anim.SetInteger("HspeedInt", Mathf.Abs(Mathf.RoundToInt(input.x)));
            
            //Audio
            PlayWalkAudio();
        }
        else if ((wallgrabLeft && !Input.GetKey("a")) || (wallgrabRight && !Input.GetKey("d"))) {
                // Against a wall, horizontal control applies only when the key toward that wall (a
                // for left, d for right) is not held; holding into the wall leaves x velocity
                // unchanged.
                GetComponent<Rigidbody2D>().velocity = new Vector2(input.x*hspeed, GetComponent<Rigidbody2D>().velocity.y);
                anim.SetInteger("HspeedInt", Mathf.Abs(Mathf.RoundToInt(input.x)));
        }
        //Audio
        PlayWalkAudio();

        // Cleared every step, so sliding lasts only while the branch below keeps setting it.
        wallSliding = false;

        if ((wallgrabLeft || wallgrabRight) && !grounded) {

            Vector2 velocity = GetComponent<Rigidbody2D>().velocity;

            if(velocity.y < 0) { // moving down

                // A slide needs the character falling, off the ground, touching a wall and holding
                // the key in the direction it faces.
                if((Input.GetKey("a") && facingRight == false) || (Input.GetKey("d") && facingRight == true))
                {
                    wallSliding = true;

                    Vector2 v = GetComponent<Rigidbody2D>().velocity;

                    // Clamps only faster falls: with wallSlideSpeedMax 3, a velocity y of -5
                    // becomes -3, while -2 is left alone.
                    if(v.y < -wallSlideSpeedMax) {

                        GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, -wallSlideSpeedMax);
                    }
                }
                else
                {
                    wallSliding = false;
                }
            }
            else {
                wallSliding = false;
            }
        }
        else {
            wallSliding = false;
        }
        
        // Flipping is suppressed during a wall slide, so the sprite keeps facing the wall.
        if(input.x > 0 && !facingRight && !wallSliding) {

                Flip();
            }
            // Moving Left
        else if(input.x < 0 && facingRight && !wallSliding) {

                Flip();
            }
        
        if(wallSliding) {
            anim.SetBool("isWallGrab", true);
        }
        else {
            anim.SetBool("isWallGrab", false);
        }
        
        if(Input.GetKey("space")) {
            
            // Ground Jump
            if(grounded) {			
                
                GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, vspeed);
                anim.SetTrigger("jumpTrigger");
                jumping = true;
            }            
            
            // Wall Jump
            if(wallSliding) {
                // Climbing
                if (wallXdirection == input.x) {
                    
                    // An input exactly equal to wallXdirection means pushing toward the wall.
                    // Every wall jump sets x to -wallXdirection times the chosen vector's x, so
                    // the push always points away from the wall.
                    GetComponent<Rigidbody2D>().velocity = new Vector2(-wallXdirection * wallJumpClimb.x, wallJumpClimb.y);
                    jumping = true;
                }
                // Jumping Off
                else if (input.x == 0) {

                    GetComponent<Rigidbody2D>().velocity = new Vector2(-wallXdirection * wallJumpOff.x, wallJumpOff.y);
                    jumping = true;
                }
                // Leap
                else {
                    // Any other input, including partial axis values, takes the leap.
                    GetComponent<Rigidbody2D>().velocity = new Vector2(-wallXdirection * wallLeap.x, wallLeap.y);
                    jumping = true;
                }
            }
        }

        if(jumping) {

            // Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so jumping clears
            // after about jumpTimer seconds.
            jumpTime += Time.deltaTime;
            if(jumpTime >= jumpTimer) {

                jumping = false;
                jumpTime = 0;
            }
        }
    }
    
    void Flip()
    {
        facingRight = !facingRight;
        // Negating the x scale mirrors charSprites and its children, without touching this
        // object's transform.
        charSprites.transform.localScale = new Vector3(charSprites.transform.localScale.x * -1, charSprites.transform.localScale.y, charSprites.transform.localScale.z);		
    }



    public void PlayWalkAudio() {
        // Stops the clip when the character is idle or airborne; the isPlaying guard keeps a
        // running clip from restarting on every call.
        if (input.x != 0 && grounded) {
            if (!playerAudios[0].isPlaying) {
                playerAudios[0].Play();
            }
        } else {
            playerAudios[0].Stop();
        }
    }


}
