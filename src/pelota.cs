/*
 * Knocks a ball away from an object named Pie: a trigger contact adds an impulse of 8 and a solid
 * collision one of 40.
 */
using UnityEngine;

public class pelota : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    void OnTriggerEnter(Collider other)
    {
        print(other.gameObject.name);
        if (other.gameObject.name == "Pie")
        {
            Vector3 direccion = other.gameObject.transform.position - transform.position;
            // Negating Pie-minus-ball gives a unit vector pointing from Pie toward the ball.
            direccion = -direccion.normalized * 8;
            transform.GetComponent<Rigidbody>().AddForce(direccion, ForceMode.Impulse);
        }
    }
    void OnCollisionEnter(Collision other)
    {
        print(other.gameObject.name);
        if (other.gameObject.name == "Pie")
        {
            Vector3 direccion = other.gameObject.transform.position - transform.position;
            direccion = -direccion.normalized*40;
            transform.GetComponent<Rigidbody>().AddForce(direccion, ForceMode.Impulse);
        }
    }
}
