/*
 * Spawns HitPrefab at the TwigHitSpawn point once the player's hit box is inside this trigger and
 * attackTimer has reached attackWaitTime. On the frame of the attack, attackDone is set. On the
 * next frame the condition fails, so AttackReset clears the flags and sets the timer back to 0.
 * Each cycle therefore spawns one prefab, and cycles are at least attackWaitTime apart. The timer
 * keeps counting while the player is away, so the mob can attack on the first frame the player
 * arrives.
 */
using UnityEngine;

        
public class MobAttack4 : MonoBehaviour
{

        public float attackTimer = 0;
        public float attackWaitTime = 2f;

        Animator anim;

        public bool AttackActivate;

        //staff twig
        Rigidbody2D clone;
        public Rigidbody2D HitPrefab;
        public Transform mobHitSpawn;

        public bool proximityCheck;
        public bool attackDone;

        // Use this for initialization
        void Awake()
        {
        //staff twig
            anim = GetComponentInChildren<Animator>();
            // Looked up by scene name rather than under this mob, so every MobAttack4 uses the
            // same object found.
            mobHitSpawn = GameObject.Find("TwigHitSpawn").transform;
        }

        void Start()
        {

        }

        void Update()
        {
            attackTimer += Time.deltaTime;

            if (attackTimer >= attackWaitTime && proximityCheck == true && attackDone == false)
            {
                AttackActivate = true;
            }
            else
            {
                // Does nothing unless an attack has just happened, so the timer keeps running
                // between attacks.
                AttackReset();
            }

            if (AttackActivate == true)
            {
                anim.SetBool("isAttackReady", true);

                clone = Instantiate(HitPrefab, mobHitSpawn.position, mobHitSpawn.rotation);

                attackDone = true;
            }

        }

        void OnTriggerStay2D(Collider2D other)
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

    void AttackReset()
    {
        if (attackDone == true)
        {
            anim.SetBool("isAttackReady", false);
            attackTimer = 0;
            attackDone = false;
            AttackActivate = false;
        }
    }


}
