/*
 * Handles Escape on a map screen: when Mapa is active and Rule is not, Retorno optionally asks an
 * object named publicidadadmob to show a full ad, shows a dark panel and loads ActionCheck.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class minterface : MonoBehaviour {
	public GameObject Mapa;
	public GameObject Rule;
    public GameObject PanelOscuro;
	public float tiempo;
	void Start () {
	   tiempo=Time.time;
	}
	public void MuestraPubli(){
		if (PlayerPrefs.GetInt ("MuestraPubli") == 1) {    
	        if (GameObject.Find ("publicidadadmob"))GameObject.Find ("publicidadadmob").GetComponent ("Menu").SendMessage ("MuestraCompleto");
		}
	}
    public void Retorno(){
		MuestraPubli();
    	PanelOscuro.SetActive(true);
    	Application.LoadLevel("ActionCheck");
    }
	void Update () {
 		// Setting tiempo to -10 after logging makes the outer check false, so "Publi" is logged
 		// once, about 4 s after Start.
 		if(tiempo>-1f)
			if(Time.time-tiempo>4f){
				tiempo=-10f;Debug.Log("Publi");
			}			
		if (Input.GetKeyDown(KeyCode.Escape)) {
			if(Mapa.activeSelf){
				if(!Rule.activeSelf){
					Debug.Log("sale");
					Retorno();
				}
			}
			
		}
	}
}
