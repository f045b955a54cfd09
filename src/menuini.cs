/*
 * Drives the main menu: it restores sound, music and the player name from PlayerPrefs, opens
 * options and shop panels over a darkening overlay, and launches other scenes. BtnJugar writes the
 * current settings back before starting an asynchronous load of ActionCheck, which CargaAsinc
 * shows on a progress bar. Store purchases arrive as callbacks that add coins to the same puntos
 * key the games use, and one of them also turns off the full-screen ad requests. Escape closes the
 * open panel first and quits only when none is open.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class menuini : MonoBehaviour {


	public AudioClip Beep;
	
	public GameObject Loading;
	public GameObject PanelOpciones;
	public GameObject PanelOscuro;
	public GameObject PanelTienda;
	
	
	public InputField Nombretx;
	
	public Toggle tSonido;
	public Toggle tMusica;
	
	/// <summary>
	/// Overlay colour captured in Start and restored on close, because Update fades the overlay
	/// toward colorfinal while it is visible.
	/// </summary>
	Color cpanelOscuro;
	Color colorfinal;
	
	public RectTransform Barra;
	public  Text TextoCarga;

	public void MusicaOnOff()
	{
		// The toggle's state drives mute directly, and BtnJugar later reads that mute state to
		// store Musica.
		GameObject.Find("MusicaFondo").GetComponent<AudioSource>().mute=!tMusica.isOn;
		SoloBeep();
	}

	public void SoloBeep()
	{
		if (this.GetComponent<AudioSource>().enabled)
			this.GetComponent<AudioSource>().PlayOneShot(Beep);
	}
	
	public void BtnFacebook()
	{		
		SoloBeep();
		// Link buttons play the click and hand the address to the operating system; nothing is
		// saved.
		Application.OpenURL("https://www.facebook.com/examplegamepage");
	}
	
	public void BtnTwitter()
	{	
		
		SoloBeep();
		Application.OpenURL("https://twitter.com/drabevel");
	}
	
	public void BtnYoutube()
	{
		
		SoloBeep();
		Application.OpenURL("https://www.youtube.com/watch?v=EXAMPLEVIDEO");
	}

	public void BtnJugar()
	{
		SoloBeep();
		
		// Settings are stored from the live components: Sonido from whether this AudioSource is
		// enabled, Musica from the music source's mute flag.
		PlayerPrefs.SetString("Nombre",Nombretx.text);
		
		// A full-screen ad is requested through the Menu component only if an object named
		// publicidadadmob exists.
		if(GameObject.Find("publicidadadmob"))
			GameObject.Find("publicidadadmob").GetComponent("Menu").SendMessage("MuestraCompleto");
		Loading.SetActive(true);
		if (this.GetComponent<AudioSource>().enabled)
			PlayerPrefs.SetInt("Sonido",1);
		else
			PlayerPrefs.SetInt("Sonido",0);
		
		if (GameObject.Find("MusicaFondo").GetComponent<AudioSource>().mute)
			PlayerPrefs.SetInt("Musica",0);
		else
			PlayerPrefs.SetInt("Musica",1);
			
		PlayerPrefs.Save();

		StartCoroutine(CargaAsinc());

	}
	
	IEnumerator CargaAsinc()
	{
		// Waiting one frame lets the Loading panel draw before the load begins.
		yield return null;
		AsyncOperation asyncOperation=SceneManager.LoadSceneAsync("ActionCheck");
		// With activation held back, progress stops at 0.9; the loop then allows activation, after
		// which isDone can become true and the scene switches.
		asyncOperation.allowSceneActivation=false;
		
		Debug.Log("Pro :"+asyncOperation.progress);
		
		while (!asyncOperation.isDone)
	 	{
			// Example: progress 0.453 shows "Loading: 46%" and scales the bar to 0.453 of its
			// width.
			TextoCarga.text="Loading: "+ Mathf.CeilToInt(asyncOperation.progress*100)+"%";

			Vector3 Esc=Barra.localScale;
			Esc.x=asyncOperation.progress;
			Barra.localScale=Esc;
			
			if (asyncOperation.progress>=0.9f)
			{
				asyncOperation.allowSceneActivation=true;
			}
			yield return null;
		
		}
	}
	
    public void BtnChat()
	{
		SoloBeep();
		
		// Chat and conectatres request the ad only while MuestraPubli is 1.
		if(PlayerPrefs.GetInt("MuestraPubli")==1)
			if(GameObject.Find("publicidadadmob"))
				GameObject.Find("publicidadadmob").GetComponent("Menu").SendMessage("MuestraCompleto");
		Loading.SetActive(true);
		SceneManager.LoadScene("chatmain");
	}
	
	public void BtnConectatres()
	{
		SoloBeep();
		
		if(PlayerPrefs.GetInt("MuestraPubli")==1)
			if(GameObject.Find("publicidadadmob"))
				GameObject.Find("publicidadadmob").GetComponent("Menu").SendMessage("MuestraCompleto");
		Loading.SetActive(true);
		SceneManager.LoadScene("conectatres");
	}
	
	public void BtnMasJuegos()
	{
		SoloBeep();
		Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
		
	}
	
	public void BtnOpciones()
	{
	
		SoloBeep();
		PanelOpciones.SetActive(true);
		PanelOscuro.SetActive(true);
	}
	
	public void BtnRate()
	{
		SoloBeep();
		
		Application.OpenURL("market://details?id=com.drabevel.chicavirtual2");
	}
	
	public void BtnDescargaOtraApp()
	{
		SoloBeep();
		Application.OpenURL("market://details?id=com.drabevel.boxhelix");
	}
	
	public void BtnTienda()
	{
		SoloBeep();
		PanelTienda.SetActive(true);
		PanelOscuro.SetActive(true);
	}

	public void CompraPxRealizada()
	{
		int mas=PlayerPrefs.GetInt("puntos");
		// Purchase callback: adds 50000 coins to the shared total and flushes.
		mas+=50000;    
		PlayerPrefs.SetInt("puntos",mas);
		PlayerPrefs.Save();
	}

	public void CompraFallo(Product producto, PurchaseFailureReason motivo)
	{
		// Failures are logged only for the product id 50000px.
		if(producto.definition.id=="50000px")
		{
			Debug.Log(motivo);
		}
	}
	
	public void CompraNoAdsRealizada()
	{
		int mas=PlayerPrefs.GetInt("puntos");
		mas+=20000;    
		PlayerPrefs.SetInt("puntos",mas);
		// Setting MuestraPubli to 0 stops the ad requests gated on it, besides adding 20000 coins.
		PlayerPrefs.SetInt("MuestraPubli",0);
		PlayerPrefs.Save();
	}
	
	public void CierraTienda()
	{
		SoloBeep();
	
		PanelTienda.SetActive(false);
		PanelOscuro.SetActive(false);
		// Restores the captured overlay colour so the next opening fades in again from it.
		PanelOscuro.GetComponent<Image>().color=cpanelOscuro;
	}
	
	public void CierraOpciones()
	{
		SoloBeep();
		PanelOpciones.SetActive(false);
		PanelOscuro.SetActive(false);
		PanelOscuro.GetComponent<Image>().color=cpanelOscuro;
	}

	void Start () {
		Loading.SetActive(false);
		PanelOpciones.SetActive(false);
		PanelOscuro.SetActive(false);
		cpanelOscuro=PanelOscuro.GetComponent<Image>().color;
		colorfinal=new Color(0,0,0,0.75f);
		
		Nombretx.text=PlayerPrefs.GetString("Nombre");
		
		// Sonido and Musica must be exactly 1 to be on; a missing key reads as 0, leaving sound
		// disabled and music muted.
		if (PlayerPrefs.GetInt("Sonido")==1)
			this.GetComponent<AudioSource>().enabled=true;
		else
			this.GetComponent<AudioSource>().enabled=false;
		
		if (PlayerPrefs.GetInt("Musica")==1)
			GameObject.Find("MusicaFondo").GetComponent<AudioSource>().mute=false;
		else
			GameObject.Find("MusicaFondo").GetComponent<AudioSource>().mute=true;
		
		// Toggles are set from the restored state so they agree with what is playing.
		tSonido.isOn=this.GetComponent<AudioSource>().enabled;
		tMusica.isOn=!GameObject.Find("MusicaFondo").GetComponent<AudioSource>().mute;
		
		// AbreTienda is a one-shot request: it is cleared, then the shop opens.
		if (PlayerPrefs.GetInt("AbreTienda")==1)
		{
			PlayerPrefs.SetInt("AbreTienda",0);
			BtnTienda();
		}
	}
	
	// Update is called once per frame
	void Update () {
        // Each frame moves the overlay's colour part of the way toward 75% black, so it darkens
        // smoothly.
        if (PanelOscuro.activeSelf)
			PanelOscuro.GetComponent<Image>().color=Color.Lerp(PanelOscuro.GetComponent<Image>().color,colorfinal,5f*Time.deltaTime);
		
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			// Escape closes options before the shop and quits only when neither is open.
			if (PanelOpciones.activeSelf)
				CierraOpciones();
			else
				if (PanelTienda.activeSelf)
				CierraTienda();
			 else
				Application.Quit();
		}
		   

	}

}
