/*
 * Shows images[0] on this UI image while the player's CharacterChange reports onLight, and
 * images[1] otherwise, re-setting it on every OnGUI call.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeIcon : MonoBehaviour {

    public CharacterChange charState;
    public Sprite[] images;
    
    void Start()
    {
        // Replaces any inspector value, so the scene needs an object tagged Player that carries
        // CharacterChange.
        charState = GameObject.FindGameObjectWithTag("Player").GetComponent<CharacterChange>();
    }

    void Update()
    {
       
    }

    void OnGUI()
    {
        if (charState.onLight == true)
        {
            GetComponent<Image>().sprite = images[0];
        }
        else if (charState.onLight == false)
        {
            GetComponent<Image>().sprite = images[1];
        }
    }
}
