/*
 * Exit controls for a camera screen: the button or Escape turns the camera off and returns to the
 * scene at build index 1.
 */
using UnityEngine;

public class interfacerealidad : MonoBehaviour {

	public AudioClip Beep;
	public GameObject PanelOscuro;

	public void soloBeep()
	{
		if (this.GetComponent<AudioSource>().enabled)
			this.GetComponent<AudioSource>().PlayOneShot(Beep);
	}

	public void BotonSalir()
	{
		// ApagaCamara is sent to the transparente component on PlanoFondo before the scene
		// changes.
		GameObject.Find("PlanoFondo").GetComponent("transparente").SendMessage("ApagaCamara");
		
		soloBeep();
		PanelOscuro.SetActive(true);
		Application.LoadLevel(1);
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyUp(KeyCode.Escape))
		     BotonSalir();
	}
}
