/*
 * Makes the attached light flicker by giving it a random intensity from 4 to 5.8 every frame.
 */
using UnityEngine;

public class luzespada : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		GetComponent<Light>().intensity=UnityEngine.Random.Range(4.0f,5.8f);
	}
}
