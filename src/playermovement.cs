/*
 * Drives a bouncing player. Touching anything starts a jump, tilting the device moves it sideways
 * within x of -6 to 6, and a tap jumps while grounded. Update tracks rising, falling and resting
 * in Movi so the landing animation plays once per fall.
 */
using UnityEngine;

public class Playermovement : MonoBehaviour {

	//Velocity of object
	public float movementSpeed=5.0f;
	private bool isGrounded;
	public AudioClip Salta;
	private int Movi;
	public Animator anim;
	void OnCollisionStay(Collision hit){
	}
	
	void OnCollisionEnter(Collision hit){
		Debug.Log (hit.gameObject.name);
		anim.CrossFade("SaltaGame",0.2f);
		isGrounded = true;
		// Jump clears isGrounded, so each contact gives only one jump.
		Jump();
	}
	// Update is called once per frame
	void Update () {
		// Sideways and depth velocity are cleared every frame, so only vertical physics moves the
		// body; sideways motion comes from Translate below.
		GetComponent<Rigidbody> ().velocity = new Vector3(0.0f, GetComponent<Rigidbody> ().velocity.y, 0.0f);
		if (GetComponent<Rigidbody> ().velocity.y > 0.0f) {
			Movi = 1;
		}

		// Movi goes from 0 to 1 while rising, from 1 to 2 on the first falling frame, which plays
		// the landing animation once, and back to 0 when vertical speed is exactly zero.
		if (GetComponent<Rigidbody> ().velocity.y < 0.0f && Movi == 1) {
			Movi = 2;
			Debug.Log ("Abre aleta...");
			anim.CrossFade("Aterriza",0.2f);
		}

		if (Movi == 2) {
			if (GetComponent<Rigidbody> ().velocity.y == 0.0f) {
				Movi = 0;
			}
		}

		//Accelerometer Movement
		transform.Translate(Input.acceleration.x * Time.deltaTime * movementSpeed, 0.0f, 0.0f);
		if(transform.position.x < -6){
			Vector3 temp_pos = transform.position;
			temp_pos.x = -6;
			transform.position = temp_pos;
		}
		if(transform.position.x > 6){
			Vector3 temp_pos = transform.position;
			temp_pos.x = 6;
			transform.position = temp_pos;
		}
		if(Input.GetMouseButtonDown(0) && isGrounded){
			Jump();

			}
		}

		void Jump(){
			if(!isGrounded){
				return;
				}
		isGrounded = false;
		GetComponent<AudioSource>().PlayOneShot(Salta);
		// Velocity is reset first, so each jump gets the same 700-unit upward force whatever the
		// fall speed was.
		GetComponent<Rigidbody> ().velocity = new Vector3(0.0f, 0.0f, 0.0f);
		GetComponent<Rigidbody> ().AddForce (0.0f, 700.0f, 0.0f,ForceMode.Force);
		}

		void FixedUpdate(){
	}
}
