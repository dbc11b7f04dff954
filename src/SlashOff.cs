/*
 * Destroys a slash effect once its timer passes time.
 */
using UnityEngine;

public class SlashOff : MonoBehaviour {
    // attach to slashObject in scene
    public float timer;
    public float time;

    void Start ()
    {
        timer = 0.0f;
        // The timer starts at 1, so the object lives time minus one second: time 1.5 gives 0.5
        // seconds.
        timer++;
    }
	
	void Update ()
    {
        timer += Time.deltaTime;
        if (timer > time)
        {
            Destroy(gameObject);
        }

    }
}
