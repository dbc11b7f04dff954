/*
 * Reads keys each frame to play a basic slash on u and an elemental skill on i, with the element
 * picked by the player's light state. Using an elemental skill disables the Movement3 script and
 * sets skillOnCooldown. The block at the top of Update treats disabled movement as the skill lock,
 * counting skilltimer up to one second before it restores movement, the character collider and the
 * cooldown flag. element_type is forced to 0 outside light; in light, o cycles it through 1 to 4,
 * and prev_element remembers the choice across dark spells. Each spawn method instantiates its
 * prefab at its spawn point and mirrors it when the character faces left.
 */
using UnityEngine;

public class CharacterSkills : MonoBehaviour
{

        /// <summary>
        /// Overwritten in Start by a lookup of the object named "Main_character", as is flipped.
        /// </summary>
        public CharacterChange characterColor;
        public Movement3 flipped;
        private Animator anim;
        public Transform slashSpawnPoint;
        public Rigidbody2D slashObj;
        private Rigidbody2D clone;

        //earth

        public Transform earthSpawnPoint;
        public Rigidbody2D earthObj_1;

        //wind

        public Transform windSpawnPoint;
        public Rigidbody2D windObj_1;

        //fire

        public Transform fireSpawnPoint;
        public Rigidbody2D fireObj_1;



        //water

        public Transform waterSpawnPoint;
        public Rigidbody2D waterObj_1;

        /// <summary>
        /// Seconds counted only while movement is disabled; reset to 0 once it reaches 1.
        /// </summary>
        public float skilltimer = 0;
        public bool skillOnCooldown;

        public GameObject characterCollider;

	    public AudioClip[] sfx;
	    private AudioSource[] playerAudios;

        /// <summary>
        /// Read by the branches in Update as 1 fire, 2 wind, 3 water and 4 earth, with 0 meaning no
        /// element while out of light. ElementUIDisable compares its icons against this value.
        /// </summary>
        public int element_type = 1;
        /// <summary>
        /// Holds the last element chosen in light, so returning from dark restores it instead of
        /// starting again at 1.
        /// </summary>
        private int prev_element = 1;

        // Use this for initialization
        void Start()
        {

            anim = GetComponent<Animator>();

            characterColor = GameObject.Find("Main_character").GetComponent<CharacterChange>();
            flipped = GameObject.Find("Main_character").GetComponent<Movement3>();


	        // Sound effects play through playerAudios[1], so this object needs at least two
	        // AudioSource components.
	        playerAudios = GetComponents<AudioSource>();

        }

        // Update is called once per frame
        void Update()
        {
            if (!flipped.enabled)
            {
                // Adds the frame time, so the lock lasts about one second whatever the frame rate;
                // at 60 fps that is about 60 frames.
                skilltimer += 1f * Time.deltaTime;
                if (skilltimer >= 1f)
                {
                    skilltimer = 0;
                    characterCollider.SetActive(true);
                    flipped.enabled = true;
                    skillOnCooldown = false;
                }
            }

            // The slash does not check grounded or set the cooldown, so it can be used on each
            // press whenever no elemental skill is locking.
            if (Input.GetKeyDown("u") && skillOnCooldown == false) //Basic Attack
            {
                anim.SetTrigger("AttackTrigger");

	            playerAudios[1].PlayOneShot(sfx[0]);

                SlashDecalSpawn();


            }

            // Out of light the element is always 0, which matches none of the skill branches
            // below.
            if (characterColor.onLight == false)
            {
                element_type = 0;
            }
            else if (characterColor.onLight == true)
            {
                // On the first frame back in light, the element saved in prev_element is brought
                // back.
                if(element_type == 0)
                {
                    element_type = prev_element;
                }

                if (Input.GetKeyDown("o"))
                {
                    // Cycles the element, for example 3 becomes 4 and 4 wraps to 1; the new value
                    // is also saved to prev_element.
                    if (element_type < 4)
                    {
                        element_type += 1;
                        Debug.Log("element type: " + element_type);
                        prev_element = element_type;
                    }
                    else
                    {
                       element_type = 1;
                       Debug.Log("element type: " + element_type);
                       prev_element = element_type;
                    }
                }

            }


        // Elemental skills need light, a grounded character and no cooldown. Because GetKey is
        // true while the key is held, holding i fires the skill again as soon as the one-second
        // lock ends.
        if (characterColor.onLight && skillOnCooldown == false && flipped.grounded == true)
                {
                //Fire
                if (element_type == 1 && Input.GetKey("i"))
                {
                    anim.SetTrigger("ForwardLightTrigger");

	                playerAudios[1].PlayOneShot(sfx[1]);

                    FireDecalSpawn();
                    flipped.enabled = false;
                    skillOnCooldown = true;
                    Debug.Log("fire");
                }

                //Wind

                if (element_type == 2 && Input.GetKey("i"))
                {
                    anim.SetTrigger("ForwardLightTrigger2");
                    WindDecalSpawn();
                    // Wind also turns off the character collider for the length of the lock; the
                    // timer block turns it back on.
                    characterCollider.SetActive(false);
                    flipped.enabled = false;
                    skillOnCooldown = true;
                    Debug.Log("wind");
                }

                //Water

                if (element_type == 3 && Input.GetKey("i"))
                {
                    anim.SetTrigger("ForwardLightTrigger");
                    WaterDecalSpawn();
                    flipped.enabled = false;
                    skillOnCooldown = true;
                    Debug.Log("water");
                }

                //Earth

                if (element_type == 4 && Input.GetKey("i"))
                {
                    anim.SetTrigger("ForwardLightTrigger2");
                    EarthDecalSpawn();
                    flipped.enabled = false;
                    skillOnCooldown = true;
                    Debug.Log("earth");
                }
            }
        }

    public void FireDecalSpawn()
    {

        clone = Instantiate(fireObj_1, fireSpawnPoint.position, fireSpawnPoint.rotation);
        // Parenting to the spawn point makes the effect move with the character.
        clone.transform.SetParent(fireSpawnPoint);

        if (flipped.facingRight == false)
        {
            // Negates the x scale so the effect points left to match the character.
            clone.transform.localScale *= new Vector2(-1, 1);
        }
    }


        public void WindDecalSpawn()
        {
            clone = Instantiate(windObj_1, windSpawnPoint.position, windSpawnPoint.rotation);
            clone.transform.SetParent(windSpawnPoint);
          
            if (flipped.facingRight == false)
            {
                clone.transform.localScale *= new Vector2(-1, 1);
            }
        }

        public void WaterDecalSpawn()
        {
            clone = Instantiate(waterObj_1, waterSpawnPoint.position, waterSpawnPoint.rotation);
            clone.transform.SetParent(waterSpawnPoint);
            if (flipped.facingRight == false)
            {
                clone.transform.localScale *= new Vector2(-1, 1);
            }
        }

        public void EarthDecalSpawn()
        {



            // Unlike the other skills, the earth object is not parented, so it stays where it was
            // spawned.
            clone = Instantiate(earthObj_1, earthSpawnPoint.position, earthSpawnPoint.rotation);

            if (flipped.facingRight == false)
            {
                clone.transform.localScale *= new Vector2(-1, 1);
            }
        }

        public void SlashDecalSpawn()
        {

            clone = Instantiate(slashObj, slashSpawnPoint.position, slashSpawnPoint.rotation);
            clone.transform.SetParent(slashSpawnPoint);

            if (flipped.facingRight == false)
            {
                clone.transform.localScale *= new Vector2(-1, 1);
            }
        }
    }
