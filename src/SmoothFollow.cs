/*
 * Eases the camera rig toward the player each frame, keeping its own z; once the boss fight starts
 * (bossCameraActive), it eases toward the boss arena's view instead.
 */
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
    public bool bossCameraActive = false;
    public Transform bossView;
    public float smoothing = 2f;

    Transform player;

    // Use this for initialization
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 target = bossCameraActive ? bossView.position : player.position;

        transform.position += (new Vector3(target.x, target.y, transform.position.z) - transform.position) * smoothing * Time.deltaTime;
    }
}
