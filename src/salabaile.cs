/*
 * Keeps score in a button scene: each hit adds a point and flashes the light to 6 for 0.15 s, and
 * each miss takes 2 away without going below 0. Final adds the score to the saved puntos total.
 * Escape or PulsaSalir shows the loading panel and loads ActionCheck.
 */
using UnityEngine;
using UnityEngine.UI;

public class salabaile : MonoBehaviour {
	public GameObject PanelLoading;
	public GameObject BotonPulsa;
	public Light luz;
	int puntos;
	public Text CartelPuntos;
	public GameObject Mensajefin;
	// Use this for initialization
	void Start () {
        puntos = 0;
        CartelPuntos.text = "0";
        Mensajefin.SetActive(false);
    }
    public void Final()
    {
        int p = PlayerPrefs.GetInt("puntos");
        p += puntos;
        PlayerPrefs.SetInt("puntos", p);
        Mensajefin.SetActive(true);
    }
	public void HaPulsadoBoton(){
		luz.intensity = 6;
		Invoke("ApagaLuz",0.15f);
		puntos++;
		CartelPuntos.text = puntos.ToString();
	}
	public void BotonPerdido(){
		puntos-=2;
		if (puntos < 0)puntos = 0;
		CartelPuntos.text = puntos.ToString();
	}
	void ApagaLuz(){
		luz.intensity = 1.5f;
	}
	public void PulsaSalir(){
		PanelLoading.SetActive (true);
        Application.LoadLevel("ActionCheck");
	}


	/// <summary>
	/// Each event spawns a new BotonPulsa copy; n is only logged.
	/// </summary>
	public void RecibeEvento(int n)
	{
		Debug.Log (n);
		Instantiate (BotonPulsa);
	}
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)){
			PulsaSalir ();
		}
	}
}
