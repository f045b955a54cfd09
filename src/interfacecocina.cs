/*
 * Handles a food shop and feeding screen that spend coins and fill a food meter, all held in
 * PlayerPrefs. Each Compra method charges a fixed price through AjustaMonedas and, only when the
 * balance stays non-negative, adds one to that item's stored count. AjustaComida applies an eaten
 * item to the static Comida meter and to the stored Estado value, both capped at 100, and
 * MuestraComida refreshes the display. Comida is kept in memory and written back only when
 * BotonSalir leaves the screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class interfacecocina : MonoBehaviour {

	public AudioClip Beep;
	public AudioClip CompraFail;
	public AudioClip CompraOk;
	
	public AudioClip CerrarMenu;
	public AudioClip Comida100;
	
	public GameObject PanelOscuro;
	
	public Text MonedasInfo;
	public Text ComidaInfo;
	
	/// <summary>
	/// Static, so other scripts can read and change the meter; loaded in Start and saved in
	/// BotonSalir.
	/// </summary>
	public static int Comida;
	public Text Loading;

	public void cerrarmenuBeep()
	{
		// Every sound helper checks that the AudioSource is enabled, so a disabled source silences
		// all of them.
		if (this.GetComponent<AudioSource>().enabled)
			this.GetComponent<AudioSource>().PlayOneShot(CerrarMenu);
	}
	
	public void soloBeep()
	{
		if (this.GetComponent<AudioSource>().enabled)
			this.GetComponent<AudioSource>().PlayOneShot(Beep);
	}

	public void BeepFail()
	{
		if (this.GetComponent<AudioSource>().enabled)
			this.GetComponent<AudioSource>().PlayOneShot(CompraFail);
	}
	
	public void BeepCash()
	{
		if (this.GetComponent<AudioSource>().enabled)
			this.GetComponent<AudioSource>().PlayOneShot(CompraOk);
	}
	
	public void BotonSalir()
	{
		// The meter is stored and flushed before the scene at build index 1 loads, since until now
		// Comida lives only in memory.
		PlayerPrefs.SetInt("Comida",Comida);
		PlayerPrefs.Save();
		
		soloBeep();
		PanelOscuro.SetActive(true);
		Loading.enabled=true;
		Application.LoadLevel(1);
	}
	
	public void BeepComida100()
	{
		if (this.GetComponent<AudioSource>().enabled)
			this.GetComponent<AudioSource>().PlayOneShot(Comida100);
	}
	
	// Use this for initialization
	void Start () {
		Loading.enabled=false;
		// A missing Musica key defaults to 1 here, so music plays unless it was turned off.
		int sonido=1;
		if (PlayerPrefs.HasKey("Musica")) 
			sonido=PlayerPrefs.GetInt("Musica");
		
		if (sonido==0)
		{
			GameObject.Find("Musica").GetComponent<AudioSource>().mute=true;
		}
		else
		{
			GameObject.Find("Musica").GetComponent<AudioSource>().mute=false;
		}
		
		MonedasInfo.text=PlayerPrefs.GetInt("puntos").ToString();
		Comida=PlayerPrefs.GetInt("Comida");
		ComidaInfo.text=Comida.ToString();
	}

	public void MuestraComida(int com)
	{
		ComidaInfo.text=com.ToString();
		// Checks the static Comida, not the com argument; the vibrate effect and its sound start
		// only on the first call that finds the meter at exactly 100, and any other value stops
		// the effect.
		if (Comida==100)
		{
			if(!ComidaInfo.gameObject.GetComponent<botonvibra>().enabled)
			{
				ComidaInfo.gameObject.GetComponent<botonvibra>().enabled=true;
				BeepComida100();
			}
				
		}
		else
		{
			ComidaInfo.gameObject.GetComponent<botonvibra>().enabled=false;
		}
	}
	
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyUp(KeyCode.Escape))
			BotonSalir();
	}
	
	public void CompraLeche()
	{
		// The item count grows only after AjustaMonedas has deducted and stored the price; a
		// negative return means nothing was charged.
		if (AjustaMonedas(100)>=0)
		{
			int mas=PlayerPrefs.GetInt("Leche");
			mas++;
			PlayerPrefs.SetInt("Leche",mas);
			PlayerPrefs.Save();
		}
		else
		{
			Debug.Log("No hay monedas");
			BeepFail();
		}
	}
	
	public void CompraGalletas()
	{
		if (AjustaMonedas(250)>=0)
		{
			int mas=PlayerPrefs.GetInt("Galletas");
			mas++;
			PlayerPrefs.SetInt("Galletas",mas);
			PlayerPrefs.Save();
		}
		else
		{
			Debug.Log("No hay monedas");
			BeepFail();
		}
	}
	
	public void CompraCrema()
	{
		if (AjustaMonedas(300)>=0)
		{
			int mas=PlayerPrefs.GetInt("Crema");
			mas++;
			PlayerPrefs.SetInt("Crema",mas);
			PlayerPrefs.Save();
		}
		else
		{
			Debug.Log("No hay monedas");
			BeepFail();
		}
	}
	
	public void CompraDonuts()
	{
		if (AjustaMonedas(300)>=0)
		{
			int mas=PlayerPrefs.GetInt("Donuts");
			mas++;
			PlayerPrefs.SetInt("Donuts",mas);
			PlayerPrefs.Save();
		}
		else
		{
			Debug.Log("No hay monedas");
			BeepFail();
		}
	}
	
	public void CompraCake()
	{
		if (AjustaMonedas(350)>=0)
		{
			int mas=PlayerPrefs.GetInt("Cake");
			mas++;
			PlayerPrefs.SetInt("Cake",mas);
			PlayerPrefs.Save();
		}
		else
		{
			Debug.Log("No hay monedas");
			BeepFail();
		}
	}
	
	public void CompraBurguer()
	{
		if (AjustaMonedas(500)>=0)
		{
			int mas=PlayerPrefs.GetInt("Burguer");
			mas++;
			PlayerPrefs.SetInt("Burguer",mas);
			PlayerPrefs.Save();
		}
		else
		{
			Debug.Log("No hay monedas");
			BeepFail();
		}
	}
	
	public void CompraSandw()
	{
		if (AjustaMonedas(450)>=0)
		{
			int mas=PlayerPrefs.GetInt("Sandwich");
			mas++;
			PlayerPrefs.SetInt("Sandwich",mas);
			PlayerPrefs.Save();
		}
		else
		{
			Debug.Log("No hay monedas");
			BeepFail();
		}
	}
	
	/// <summary>
	/// Returns the balance after paying comp, treating a stored negative balance as zero. Example:
	/// 230 coins and a 250 price give -20, so nothing is written; 230 and 100 give 130, which is
	/// stored, shown and chimed, then flushed by the caller's Save.
	/// </summary>
	int AjustaMonedas(int comp)
	{
		int p_puntos;
		p_puntos=PlayerPrefs.GetInt("puntos");
		
		if (p_puntos<0)
				p_puntos=0;
		p_puntos=p_puntos-comp;
		if (p_puntos>=0)
		{
		   PlayerPrefs.SetInt("puntos",p_puntos);

		   MonedasInfo.text=p_puntos.ToString();
		   BeepCash();
		   return p_puntos;
		}else
		{
			return p_puntos;
		}
	
	}
	
	public void AjustaComida(string Nombre)
	{
		
		// Unknown names fall back to 10 food and no happiness; each known name sets its own pair,
		// e.g. Burguer gives 50 food and 5 happiness.
		int ganapunto=10;
		int felicidad=0;
		if (Nombre=="Leche")
			ganapunto=10;
		if (Nombre=="Galletas")
			ganapunto=20;
		if (Nombre=="Crema")
		{
			ganapunto=30;
			felicidad=2;
		}
		if (Nombre=="Sandwich")
		{
			ganapunto=35;
			felicidad=2;
		}
		if (Nombre=="Burguer")
		{
			ganapunto=50;
			felicidad=5;
		}
		if (Nombre=="Donuts")
		{
			ganapunto=25;
			felicidad=7;
		}
		if (Nombre=="Cake")
		{
			ganapunto=35;
			felicidad=8;
		}
		
		// Estado is clamped to 0..100: a stored -4 reads as 0, and 97 plus Cake's 8 stores 100. It
		// is not flushed here.
		int felicidadini=PlayerPrefs.GetInt("Estado");
		if (felicidadini<0)
		felicidadini=0;
		felicidadini=felicidadini+felicidad;
		if (felicidadini>100)
		felicidadini=100;
		PlayerPrefs.SetInt("Estado",felicidadini);
		
		Comida+=ganapunto;
		
		// Example: 80 plus Burguer's 50 caps at 100, which also lets MuestraComida start the
		// full-meter effect.
		if (Comida>100)
			Comida=100;
		
		MuestraComida(Comida);
		Debug.Log("Nombre:...."+Nombre+" , cantidad:...."+Comida);
		
	}
		
}
