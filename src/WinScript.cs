/*
 * Watches the boss's health component and loads the victory scene once it reports a win.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class WinScript : MonoBehaviour
{
	[System.NonSerialized]
	TikmanangHealth bossHealth; 

	// Use this for initialization
	void Start () 
	{
		// Looks the boss up by object name once, so an object with that exact name must exist when
		// this starts.
		bossHealth = GameObject.Find("Yinja_Captain").GetComponent<TikmanangHealth>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(bossHealth.isWin)
		{
			// Single mode unloads the current scenes before build index 2 loads.
			SceneManager.LoadScene (2, LoadSceneMode.Single);
		}
	}
}
