/*
 * Drives a dancing character and a spotlight for a music scene. onSacaBola(n) flashes the light in
 * a colour picked by n mod 3 and schedules Atenua to dim it 0.15 s later. It also bursts confetti
 * for n from 58 to 62 and starts the mouth animation unless the final stage has begun.
 * OnCallMusicPlay("stop") enters that final stage.
 */
using UnityEngine;
using System.Collections;

public class chicabaila : MonoBehaviour {

	private Animator anim;
	public GameObject Musica;
	public GameObject Luces;
	private bool final=false;
	public GameObject BotonVolver;
	public Light Foco;
	public GameObject PanelSale;
	public GameObject Confeti;

	void Parpadea()
	{	anim.CrossFade("Parpadea",0.0f);

	}

	public void Sonrie()
	{
		// Layer 1 gets full weight and the base layer none, so the smile replaces the dance pose.
		anim.SetLayerWeight(1,1.0f);
		anim.SetLayerWeight(0,0.0f);
		anim.CrossFade("Sonrie",0.0f);
	}

	public void NewEvent()
	{
		Sonrie();
	}


	public void onSacaBola(int n)
	{ Debug.Log(n);
		Foco.intensity=2.0f;
		if ((n>57)&&(n<63))
		{
			Confeti.GetComponent<ParticleSystem>().Emit(30);
	}
		// For example, n 61 gives remainder 1, which makes the light blue.
		switch (n%3)
		{
		case 0:
			Foco.color=Color.red;
			break;
		case 1:
			Foco.color=Color.blue;
			break;
		case 2:
			Foco.color=Color.green;
			break;
		}

		Invoke("Atenua",0.15f);
		if (final) return; //si estan en el tema final ignora el hablar
		Habla();
	}

	void Atenua()
	{
		Foco.intensity=1.0f;
		Foco.color=new Color(1,0.8f,0.8f);
	}


	public void OnCallMusicPlay(string orden)
	{
		Debug.Log(orden);
		// Any string other than "stop" starts the music and turns on the light visualizer.
		if (orden=="stop")
		{
			Musica.GetComponent<AudioSource>().Stop();
			final=true;
			GetComponent<IdleChanger>().enabled=true;

			BotonVolver.SetActive(true);

		}
		else
		{
			Musica.GetComponent<AudioSource>().Play();
			Luces.GetComponent<Visualizer>().enabled=true;
			Luces.GetComponent<MeshRenderer>().enabled=true;
		}
	}



	void Start () {
		Confeti.GetComponent<ParticleSystem>().enableEmission=false;
		PanelSale.SetActive(false);
		anim=GetComponent<Animator>();
		InvokeRepeating("Parpadea",5,5);
		BotonVolver.SetActive(false);
		anim.CrossFade("baila",0.0f);
	}




	public void Habla() {
		StartCoroutine("IHabla"); 
	}


		/// <summary>
		/// Restarts the mouth clip three times, 0.5 s apart.
		/// </summary>
		IEnumerator IHabla() {
			anim.CrossFade("Mueveboca",0.0f);
			yield return new WaitForSeconds (0.5f);
				anim.CrossFade("Mueveboca",0.0f);
		yield return new WaitForSeconds (0.5f);
				anim.CrossFade("Mueveboca",0.0f);
		}





	public void Regresar()
	{
		PanelSale.SetActive(true);
		if (GameObject.Find("publicidadadmob"))
			GameObject.Find("publicidadadmob").GetComponent("Menu").SendMessage("MuestraCompleto");
		Application.LoadLevel(1);
	}



	void Update () {

		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Regresar();
		}
	}
}
