using UnityEngine;

public class controlmusica : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Music starts 2 seconds after the scene starts.
		Invoke("PlayMusic",2.0f);
	}

	public void PlayMusic()
	{
		GetComponent<AudioSource>().Play();
	}



	// Update is called once per frame
	void Update () {
	
	}
}
