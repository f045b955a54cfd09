/*
 * Plays a hit sound on each collision and, once the object drops below y = -1, puts it back at its
 * start position and rotation.
 */
using UnityEngine;

public class totoro : MonoBehaviour {
	public AudioClip golpe;
 	Vector3 pos;
    Quaternion rot;
    void OnCollisionEnter(Collision hit)  {
 		GetComponent<AudioSource>().PlayOneShot(golpe);

  	}
	void Start () {
		pos = transform.position;
		rot = transform.rotation;
	}

	void Update () {
		if(transform.position.y < -1) {
            transform.position = pos;
            transform.rotation = rot;
        } 

  	}
}
