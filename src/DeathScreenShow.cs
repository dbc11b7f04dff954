using UnityEngine;

public class DeathScreenShow : MonoBehaviour {

    GameObject character;

    public GameObject DeathUI;

	// Use this for initialization
	void Start () {

        character = GameObject.FindGameObjectWithTag("Player");
	}
	
	// Update is called once per frame
	void Update () {
        if (character.GetComponent<CharacterStats>().CharHealth <= 0)
        {
            character.SetActive(false);

            DeathUI.SetActive(true);
        }
	}
}
