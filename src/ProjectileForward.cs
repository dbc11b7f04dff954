/*
 * Pushes a projectile along its local right once its first animation state has played through.
 */
using UnityEngine;

public class ProjectileForward : MonoBehaviour {

    Rigidbody2D rb;
    Animator anim;
    float timer;

    void Start ()
    {
        anim = GetComponent<Animator>();
        rb = GetComponent<Rigidbody2D>();
    }
	
	void Update ()
    {
        timer += 1 * Time.deltaTime;
        // After that point the force is added every frame and accumulates, so the projectile keeps
        // speeding up.
        if (timer >= anim.GetCurrentAnimatorStateInfo(0).length)
            rb.AddForce(transform.right * 40);
        
    }
}
