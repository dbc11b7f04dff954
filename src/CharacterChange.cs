/*
 * Switches the character between a light form and a dark form as it enters and leaves triggers
 * tagged Light. Entering turns on sprite object 0 and sets animator controller 0 and trail
 * material 0; leaving does the same with index 1. onLight and onDark are read each frame by other
 * scripts such as ChangeIcon and CharacterSkills. Both flags start false, so neither is set until
 * the first Light trigger event.
 */
using UnityEngine;

public class CharacterChange : MonoBehaviour {

	public Animator anim;
	public bool onDark = false;
	public bool onLight = false;
    public RuntimeAnimatorController[] animControllers;
    public GameObject[] character_sprites;
    public Material[] characterTrailMaterials;
    private TrailRenderer trailRenderer;

	// Use this for initialization
	void Start () {

			anim = this.gameObject.GetComponent<Animator> ();

        trailRenderer = GetComponent<TrailRenderer>();
    }
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D(Collider2D other)
	{
			if (other.tag == "Light")
			{
				onDark = false;
				onLight = true;
                character_sprites[0].SetActive(true);

                character_sprites[1].SetActive(false);

                anim.runtimeAnimatorController = animControllers[0];
                trailRenderer.material = characterTrailMaterials[0];

                Debug.Log("on light");
            }
	}

	/// <summary>
	/// Any exit from a Light trigger switches to dark, even if the character still overlaps another
	/// Light collider.
	/// </summary>
	void OnTriggerExit2D(Collider2D other)
	{
			if (other.tag == "Light")
			{
				onDark = true;
				onLight = false;
                character_sprites[0].SetActive(false);

                character_sprites[1].SetActive(true);
                trailRenderer.material = characterTrailMaterials[1];

                anim.runtimeAnimatorController = animControllers[1];

                Debug.Log("off light");
			}
	}

	
}
