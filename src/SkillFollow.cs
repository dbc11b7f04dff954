/*
 * Pins the object to its parent's origin every frame, overriding any local offset.
 */
using UnityEngine;

public class SkillFollow : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
        transform.localPosition = Vector3.zero;
    }
}
