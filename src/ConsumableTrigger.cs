using UnityEngine;

public class ConsumableTrigger : MonoBehaviour {

    // Use this for initialization
    void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Character_Collider")
        {
            Destroy(this.gameObject);
        }
    }
}
