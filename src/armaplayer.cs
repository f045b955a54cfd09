/*
 * When this object touches anything by trigger or collision, it sends TakeDamage with 20 to
 * objects tagged Enemy and plays Golpe on its own AudioSource for an object named Ataud.
 */
using UnityEngine;

public class armaplayer : MonoBehaviour {
	public AudioClip Golpe;
	// Use this for initialization
	void Start () {
		
	}

	void OnTriggerEnter(Collider other){
		if (other.gameObject.tag == "Enemy") {
			Debug.Log (other.gameObject.name);
			// DontRequireReceiver lets the message pass silently when the target has no TakeDamage
			// method.
			other.gameObject.SendMessage ("TakeDamage", 20, SendMessageOptions.DontRequireReceiver);
		}
		if (other.gameObject.name == "Ataud") {
			Debug.Log (other.gameObject.name);
			GetComponent<AudioSource>().PlayOneShot(Golpe);

		}
	}
	void OnCollisionEnter(Collision other){
		if (other.gameObject.tag == "Enemy") {
			Debug.Log (other.gameObject.name);
			other.gameObject.SendMessage ("TakeDamage", 20, SendMessageOptions.DontRequireReceiver);
		}
		if (other.gameObject.name == "Ataud") {
			Debug.Log (other.gameObject.name);
			GetComponent<AudioSource>().PlayOneShot(Golpe);
		}
	}

	// Update is called once per frame
	void Update () {
		
	}
}
