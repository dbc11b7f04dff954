/*
 * Deals 15 damage to the parent MobHealth5 when a 3D collider tagged Weapon enters, as long as its
 * health is above zero. It then sets MobHealth5.collided, which blocks further hits from this
 * script until MobHealth5 clears the flag after colwaitTime.
 */
using UnityEngine;

public class MobHit5 : MonoBehaviour {

    public MobHealth5 mobhealth5;
    public Animator anim;

    public float timer;
    public bool collided;
    public float waitTime = 0.3f;

        // Use this for initialization
        void Start () {
        anim = GetComponentInParent<Animator>();
        mobhealth5 = GetComponentInParent<MobHealth5>();
        }
        
        // Update is called once per frame
        void Update()
        {

        }

    /// <summary>
    /// This is the 3D trigger callback, so only 3D colliders reach it, not the 2D ones handled by
    /// MobHealth5.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {

        if (mobhealth5.collided == false)
        {
            if (other.tag == "Weapon")
            {
                if (mobhealth5.currhealth > 0)
                {
                    mobhealth5.collided = true;

                    anim.SetTrigger("isHit");
 
                    mobhealth5.currhealth -= 15;


                    print("Mob Health: " + mobhealth5.currhealth);
                }

            }
        }
    }
}
