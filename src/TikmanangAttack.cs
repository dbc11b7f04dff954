/*
 * Turns on the TikAxeCol object as an attack once the player's hit box is inside this trigger and
 * attackTimer has reached attackWaitTime. It works in FixedUpdate, so the timer advances in fixed
 * physics steps. In the step that attacks, attackDone is set; in the next step the condition fails
 * and AttackReset turns the collider off and zeroes the timer. The axe collider is therefore
 * active for a single physics step per attack.
 */
using UnityEngine;

public class TikmanangAttack : MonoBehaviour {

    #region attackParameters
    public float attackTimer = 0;
    public float attackWaitTime = 2f;

	Animator anim;

	public bool AttackActivate;

    public bool proximityCheck;
    public bool attackDone;

    public GameObject TikAxeCol;

    #endregion


    // Use this for initialization
    void Awake () {
		anim = GetComponentInChildren<Animator> ();

        
    }
	
	void Start () {
	
	}

    void FixedUpdate()
    {
        // Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so this counts seconds of
        // physics time.
        attackTimer += Time.deltaTime;

        if (attackTimer >= attackWaitTime && proximityCheck == true && attackDone == false)
        {
            AttackActivator();

            if (AttackActivate == true)
            {
                anim.SetBool("isAttackReady", true);

                Attack();

                attackDone = true;
            }
        }
        else
        {
            // Has an effect only right after an attack, so in other steps the timer keeps
            // accumulating.
            AttackReset();
        }

      
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "PlayerHitBox")
        {
            proximityCheck = true;
            
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "PlayerHitBox")
        {
            proximityCheck = false;
        }

    }

    void Attack()
    {
        TikAxeCol.SetActive(true);
    }

    void AttackActivator()
    {
        AttackActivate = true;
    }

    void AttackReset()
    {
        if (attackDone == true)
        {
            anim.SetBool("isAttackReady", false);
            attackTimer = 0;
            attackDone = false;
            AttackActivate = false;
            TikAxeCol.SetActive(false);
        }
    }
}
