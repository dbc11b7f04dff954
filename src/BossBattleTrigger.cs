/*
 * Switches on the boss fight when the player's hit box enters this trigger: it enables the boss's
 * EnemyAI, shows the boss health bar and sets the camera follower's boss flag. The boss and camera
 * objects are found by their scene names in Start.
 */
using UnityEngine;

public class BossBattleTrigger : MonoBehaviour
{
    private EnemyAI bossScript;
    public GameObject bossHealthBar;

    private SmoothFollow smoothFollow;

    // Use this for initialization
    void Start()
    {
        bossScript = GameObject.Find("Yinja_Captain").GetComponent<EnemyAI>();

        smoothFollow = GameObject.Find("Cameras").GetComponent<SmoothFollow>();
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "PlayerHitBox")
        {
            Debug.Log("Triggered");
            bossScript.enabled = true;
            bossHealthBar.SetActive(true);
            
            smoothFollow.bossCameraActive = true;
        }
    }
}
