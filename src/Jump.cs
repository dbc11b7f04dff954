/*
 * Lets the character jump by setting its Rigidbody2D's upward speed while w is held and the ground
 * check circle overlaps a ground layer.
 */
using UnityEngine;

public class Jump : MonoBehaviour
{

    public int jumpHeight;

    private float jumpSpeed;

    private Vector3 velocity;

    public Transform groundCheck;
    public float groundRadius = 0.5f;
    public LayerMask whatIsGround;
    
    // Use this for initialization
    void Start ()
    {
        // Uses the takeoff speed formula sqrt(2·g·h) with the 3D physics gravity plus 0.1. For
        // example, with gravity y of −9.81 and jumpHeight 2, this gives sqrt(39.24) ≈ 6.26, plus
        // 0.1, for about 6.36.
        jumpSpeed = Mathf.Sqrt(-2.0f * Physics.gravity.y * jumpHeight) + .1f;
    }
    
    // Update is called once per frame
    void Update () {
        // GetKey is true while w is held, so the speed is reset on every frame the ground check
        // still overlaps.
        if (Input.GetKey("w") && Physics2D.OverlapCircle(groundCheck.position, groundRadius, whatIsGround))
        {
            Debug.Log("pressed");
            velocity =  GetComponent<Rigidbody2D>().velocity;
            velocity.y = jumpSpeed;

            GetComponent<Rigidbody2D>().velocity = velocity;
        }
    }
}
