/*
 * Clicking this object's collider loads the scene at build index 1 and logs the click.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Play : MonoBehaviour 
{
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    // requires a Collider on this object
    void OnMouseDown()
    {
        Debug.Log("clicked");
        SceneManager.LoadScene(1);
    }
}
