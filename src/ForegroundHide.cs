/*
 * Hides foregrounds[0] and foregrounds[1] while the player's hit box is inside this trigger and
 * shows them again when it leaves. The array needs at least two entries, and any entries after
 * index 1 are left alone.
 */
using UnityEngine;


public class ForegroundHide : MonoBehaviour {

	public GameObject[] foregrounds;
    
    
    // Use this for initialization
    void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "PlayerHitBox")
        {
            for (int i = 0; i <= 1; i++)
            {
                foregrounds[i].SetActive(false);
            }
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "PlayerHitBox")
        {
            for (int i = 0; i <= 1; i++)
            {
                foregrounds[i].SetActive(true);
            }
        }
    }
}
