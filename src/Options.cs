/*
 * A UI button handler loads the scene whose build index is held in value.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Options : MonoBehaviour 
{
	public int value;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	// Hooked up to the button's OnClick in the editor
	public void Click()
	{
		// value is a build-settings index, so it must be set per button.
		SceneManager.LoadScene(value);
	}
}
