/*
 * Tracks a mob's health and reduces it according to the tag of each 2D trigger that enters it.
 * When health reaches zero, it plays the death animation, then disables EnemyAI, and one second
 * later gives the player one health and destroys the mob. The collided flag is set by MobHit5 to
 * block its repeat hits, and this script clears it after colwaitTime.
 */
using UnityEngine;

public class MobHealth5 : MonoBehaviour {

        public bool mobDead;
        Animator anim;
        public float timer;
        public float currhealth = 150;
        public float maxhealth = 150;
        public float waitTime = 1f;
    public EnemyAI enemyAI;

    public bool collided;
    public float coltimer = 0;
    public float colwaitTime = 0.3f;

    CharacterStats charStats;


    public Rigidbody Consumable;
    Rigidbody consumable_clone;

        // Use this for initialization
        void Awake()
        {
            anim = GetComponentInChildren<Animator>();

            enemyAI = GetComponent<EnemyAI>();


           charStats = GameObject.FindGameObjectWithTag("Player").GetComponent<CharacterStats>();
        }

        void Start()
        {

        }

        void Update()
        {


            // Death takes two stages: the first frame at zero or below only marks the mob dead,
            // and every later frame runs DestroyMob.
            if (currhealth <= 0)
            {

                if (mobDead == false)
                {

                    MobDying();
                }

                else

                {
                    DestroyMob();
                }
            }

            // Clears collided 0.3 seconds (colwaitTime) after it is set, which lets MobHit5 deal
            // damage again.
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

        if (mobDead == true)
        {

            timer += Time.deltaTime;

            // Reset to 1 every frame, so the inspector value of waitTime has no effect here.
            waitTime = 1f;

            if (timer >= waitTime)
            { 

                // This can raise health above 5, but CharacterStats only ever shows five hearts.
                charStats.CharHealth += 1;

                Destroy(gameObject);
            }
        }
    }

    void OnTriggerEnter2D (Collider2D other)
        {

        #region Weapons
        if (other.tag == "Weapon")
            {
                anim.SetTrigger("hitTrigger");
            // Each matching entry subtracts once; for example, 150 health takes 15 Weapon, Fire,
            // Earth or Wind hits, or 10 Water hits at 15 each.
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
            // Pushes the mob along its own up axis, so this object needs a Rigidbody2D.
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
