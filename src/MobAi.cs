using UnityEngine;

public class MobAi : MonoBehaviour
{


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Weapon" || other.tag == "EarthProjectile")
        {
            Debug.Log("mob is hit");
        }
    }
}
