/*
 * Removes a sword effect lifeSpan seconds after it starts.
 */
using UnityEngine;

public class SwordDestruction : MonoBehaviour 
{
    public float lifeSpan = 0.2f;
	// Use this for initialization
	void Start () {
        Destroy(gameObject, lifeSpan);
	}
	
	void OnCollisionEnter(Collision other)
	{
		if(other.collider.tag == "EnvironmentCollider")
		{
            
		}
	}
}
