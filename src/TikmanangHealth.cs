/*
 * Boss health, starting at 200, uses the same damage table as MobHealth5. When it reaches zero, it
 * hides the health canvas, starts the death animation and disables TikmanangAttack. It then waits
 * until animator layer 0 is in a state tagged mob_die and that state's length has passed, sets
 * isWin and destroys the boss. Unlike MobHealth5, it gives the player no health.
 */
using UnityEngine;

public class TikmanangHealth : MonoBehaviour
{
    public bool mobDead;
    Animator anim;
    public float timer;
    public float currhealth = 200;
    public float maxhealth = 200;
    public float waitTime = 1f;
    
    public EnemyAI enemyAI;
    TikmanangAttack tikmanangAttackScript;

    public GameObject healthCanvas;

    public bool collided;
    public float coltimer = 0;
    public float colwaitTime = 0.3f;

    public Rigidbody Consumable;
    Rigidbody consumable_clone;

    public bool isWin;

    // Use this for initialization
    void Awake()
    {
        anim = GetComponentInChildren<Animator>();
        tikmanangAttackScript = GetComponent<TikmanangAttack>();
        enemyAI = GetComponent<EnemyAI>();
    }

    void Update()
    {
        // The first frame at zero runs the one-time death steps; every later frame goes to
        // DestroyMob.
        if (currhealth <= 0)
        {
            if (mobDead == false)
            {
                healthCanvas.SetActive(false);

                MobDying();

                tikmanangAttackScript.enabled = false;
            }
            else
            {
                DestroyMob();
            }
        }

        // Clears collided 0.3 seconds (colwaitTime) after it is set.
        if (collided)
        {

            coltimer += Time.deltaTime;

            if (coltimer >= colwaitTime)
            {
                collided = false;
                coltimer = 0;
            }
        }
    }

    void MobDying()
    {
        mobDead = true;
        anim.SetBool("isDead", mobDead);
    }

    void DestroyMob()
    {
        enemyAI.enabled = false;

        AnimatorStateInfo currentState = anim.GetCurrentAnimatorStateInfo(0);

        // The timer only advances once the animator has entered a state tagged mob_die, so a slow
        // transition delays destruction.
        if (currentState.IsTag("mob_die") == true)
        {
            timer += Time.deltaTime;

            // The current state's clip length in seconds; with a 1.5-second death clip, the boss
            // is destroyed after about 1.5 seconds in that state.
            waitTime = anim.GetCurrentAnimatorStateInfo(0).length;

            if (timer >= waitTime)
            {
                // isWin is set in the same frame the object is destroyed.
                isWin = true;
                Destroy(gameObject);
            }
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {

        #region Weapons
        if (other.tag == "Weapon")
        {
            anim.SetTrigger("hitTrigger");
            currhealth -= 10;



        }

        if (other.tag == "FireProjectile")
        {
            anim.SetTrigger("hitTrigger");
            currhealth -= 10;


        }

        if (other.tag == "EarthProjectile")
        {
            anim.SetTrigger("hitTrigger");
            currhealth -= 10;
            // Pushes the boss along its own up axis, which needs a Rigidbody2D on this object.
            GetComponent<Rigidbody2D>().AddForce(transform.up * 750);




        }

        if (other.tag == "WaterProjectile")
        {
            anim.SetTrigger("hitTrigger");
            currhealth -= 15;


        }

        if (other.tag == "WindProjectile")
        {
            anim.SetTrigger("hitTrigger");
            currhealth -= 10;


        }
        #endregion
    }
}
