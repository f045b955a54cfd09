/*
 * Runs a memory pairs round of twenty tiles: faces are dealt at start, taps are raycast each
 * frame, two turned tiles are compared by texture, and ten matches end the round. Update drives
 * each turn with Cuenta (tiles turned this turn), Ficha1 and Ficha2 (the turned tiles), and Fallo
 * plus Tiempo (a mismatch still showing). OnGUI only reads the counters to draw either the header
 * or the end screen. Tiles are driven by SendMessage calls, and a character's Animator reacts to
 * each outcome, with TAnim timing how long a pose lasts. On a win, the next level and the
 * accumulated coins are written to PlayerPrefs.
 */
using UnityEngine;
using System;
using System.Collections;

public class gamemanager : MonoBehaviour {

	/// <summary>
	/// Filled by the raycast in Update and read in the same frame; hit is reset every frame, so an
	/// old hit is never reused.
	/// </summary>
	RaycastHit hitInfo;
	bool hit=false;
	GameObject Ficha1=null;
	GameObject Ficha2=null;
	/// <summary>
	/// Tiles turned in the current turn: at 1 the first tile is recorded, at 2 the comparison runs,
	/// and both outcomes set it back to 0.
	/// </summary>
	int Cuenta=0;
	/// <summary>
	/// Fallo and Tiempo together mark a mismatched pair still face up and the Time.time it was
	/// revealed; TiempoEspera is how long it stays before turning back on its own.
	/// </summary>
	bool Fallo=false;
	float Tiempo;
	
	float TiempoEspera=1.5f;
	public AudioClip SPulsa;
	public AudioClip SError;
	public AudioClip SPareja;
	public AudioClip SGanada;
	
	int Level=1;
	
	/// <summary>
	/// Pairs found; reaching 10 switches OnGUI and Update into the end-of-round state.
	/// </summary>
	int Aciertos=0;
	public GUISkin Marcador;
	
	/// <summary>
	/// Puntos mirrors the stored coin total, while PuntosPartida is this round's score, added to
	/// the total only on a win.
	/// </summary>
	int Puntos;
	public Texture MarcadorTxt;
	public Animator anim;
	/// <summary>
	/// Countdown for the current character pose; Update drains it at 0.5 per second, so 1.5 lasts
	/// three seconds, then clears the pose flags.
	/// </summary>
	float TAnim=1.5f;
	public GameObject Gato;
	public GameObject Fundido;
	public Color ColorFunde;
	int PuntosPartida;
	
	public Material[] CaraFicha;
    
    int Tiradas;
	
	/// <summary>
	/// Scales every GUI size from a 320-pixel-wide layout; set in Start.
	/// </summary>
	float scrfactor=1;
	
	/// <summary>
	/// Set by Salir; shows the end screen and fade without a win.
	/// </summary>
	bool Saliendo=false;
	
	// reordena el array de los colores de forma aleatoria
	void Shuffle(Material[] deck)
    {
        // Each position is swapped with a random position anywhere in the array, in place, so the
        // caller's array itself ends up reordered.
        for (int i = 0; i < deck.Length; i++)
        {
            Material temp = deck[i];
            int randomIndex = UnityEngine.Random.Range(0, deck.Length);
            deck[i] = deck[randomIndex];
            deck[randomIndex] = temp;
        }
		
    }
	
	// genera las 20 fichas
	void GeneraFichas()
    {
        // Odd tiles Ficha1..Ficha19 take the first ten faces of one shuffle and even tiles
        // Ficha2..Ficha20 the first ten of a second shuffle; every face then appears once on each
        // side, giving ten pairs, only when CaraFicha holds exactly ten materials, and fewer than
        // ten throws an index error.
        int cuentadeck=0;
        Shuffle(CaraFicha);

        for (int numFicha=1; numFicha<20;numFicha=numFicha+2)
        {
            string nombreFicha="Ficha"+numFicha;
            // Odd tiles are painted through their first child, even tiles through a child named
            // Plane; Update reads the Plane child of both picked tiles, so for odd tiles those
            // must be the same object for the comparison to see the dealt face.
            GameObject.Find(nombreFicha).transform.GetChild(0).GetComponent<Renderer>().material=CaraFicha[cuentadeck];
            cuentadeck++;
        }
        cuentadeck=0;
        Shuffle(CaraFicha);

        for (int numFicha=2; numFicha<21;numFicha=numFicha+2)
        {
            string nombreFicha="Ficha"+numFicha;

            GameObject.Find(nombreFicha).transform.Find("Plane").GetComponent<Renderer>().material=CaraFicha[cuentadeck];

            cuentadeck++;
        }
    }

	// Use this for initialization
	void Start () {
		// Stretches the fade overlay over the whole screen before Update starts tinting it.
		Fundido.GetComponent<GUITexture>().pixelInset=new Rect(0,0,Screen.width,Screen.height);
		
		if (PlayerPrefs.HasKey("puntos"))
			Puntos = PlayerPrefs.GetInt("puntos");
		else
			Puntos=0;
		
		if (PlayerPrefs.HasKey("Nivel"))
			Level = PlayerPrefs.GetInt("Nivel");
		else
			Level =1;
		
		// Example: a 640-pixel-wide screen gives 640*0.75/320 = 1.5, so a 35-point font becomes
		// 52.
		scrfactor=Screen.width*0.75f/320;
		
	
		
		
		TAnim=1.5f;
		PuntosPartida=0;
		Tiradas=0;
		
		GeneraFichas();
		anim.CrossFade("WAIT04",0);
		
		// Music plays only when the stored flag is exactly 1; a missing key reads as 0 and mutes
		// it.
		if(PlayerPrefs.GetInt("Musica")==1)
			GameObject.Find("MusicaFondo").GetComponent<AudioSource>().mute=false;
		else
			GameObject.Find("MusicaFondo").GetComponent<AudioSource>().mute=true;


	}

	void LimpiaPosturas()
	{
		// Clears the Animator flags for the rest and jump poses; called before a new pose and when
		// TAnim runs out.
		anim.SetBool("Rest",false);
		anim.SetBool("Jump",false);
	}
	
	IEnumerator Recarga()
	{
		// Waits half a second, then loads the scene named juegoparejas, which runs Start again and
		// deals a new set of faces.
		yield return new WaitForSeconds(0.5f);
		StopCoroutine(Recarga());
		Application.LoadLevel("juegoparejas");
		
	}
	
	public void Salir()
	{
		// Setting Saliendo makes OnGUI show the end screen and Update run the fade, the same path
		// as a win but with nothing saved; the long TAnim holds the current pose.
		Saliendo=true;
		TAnim=5.0f;
		AnimaFichasFinal();
		Debug.Log("Saliendo...");
	}

	void OnGUI()
	{
		// Font size and colour are reset at the top of every call because the branches below
		// change the shared skin's label style.
		Marcador.label.fontSize=(int)(35*scrfactor);
		Marcador.label.normal.textColor= new Color(0,0,0);
		GUI.skin=Marcador;
		
		// End screen: the score is drawn black and then yellow slightly above it, giving a shadow;
		// the return skips the round header.
		if (Aciertos==10||Saliendo) //Final del juego pantalla de tiempo
		{

			GUI.skin.label.fontSize=(int)(80*scrfactor);
			
			GUI.skin.label.normal.textColor= new Color(0,0,0);
			
			GUI.Label(new Rect(2*scrfactor,2*scrfactor+Screen.height/4,Screen.width,80* scrfactor),"Score "+PuntosPartida);
			
			GUI.skin.label.normal.textColor= new Color(1,1,0);
			
			GUI.Label(new Rect(2*scrfactor,Screen.height/4,Screen.width,60* scrfactor),"Score "+PuntosPartida);
			

			GUI.skin.button.fontSize=(int)(35*scrfactor);

			if (GUI.Button (new Rect (Screen.width/4,90* scrfactor+Screen.height/3,Screen.width/2,50*scrfactor), "Play")) 
			{
				StartCoroutine(Recarga());
			}
	
			if (GUI.Button (new Rect (Screen.width/4,150* scrfactor+Screen.height/3,Screen.width/2,50*scrfactor), "Exit"))
			{
				// Exit leaves for the scene ActionCheck without saving anything further.
				Application.LoadLevel("ActionCheck");
			}
				
			return;
		}
		
		string lev="Level "+Level;
		// Each header label is drawn black at a small scaled offset and then yellow on top, giving
		// a drop shadow.
		GUI.Label(new Rect(10*scrfactor,2*scrfactor,150*scrfactor,60* scrfactor),lev);
		GUI.skin.label.normal.textColor= new Color(1,1,0);
		GUI.Label(new Rect(8*scrfactor,0,150*scrfactor,60* scrfactor),lev);
		
		GUI.DrawTexture(new Rect(150*scrfactor,2*scrfactor,150*scrfactor,60* scrfactor),MarcadorTxt);
		
		string resultado;
				// Header shows turns taken and the round score, e.g. "7 - 40".
				resultado=Tiradas+" - "+PuntosPartida;
	
		
		GUI.skin.label.normal.textColor=new Color(0,0,0);
		GUI.Label(new Rect(150*scrfactor,2*scrfactor,150*scrfactor,60* scrfactor),resultado);
		GUI.skin.label.normal.textColor= new Color(1,1,0);
		GUI.Label(new Rect(148*scrfactor,0,150*scrfactor,60* scrfactor),resultado);
		
		
		// Whole seconds since the scene loaded; the same clock sets the win bonus in Update.
		int timer=(int)Time.timeSinceLevelLoad;
		
		GUI.skin.label.normal.textColor=new Color(0,0,0);
		GUI.Label(new Rect(300*scrfactor,2*scrfactor,100*scrfactor,60* scrfactor),timer.ToString());
		GUI.skin.label.normal.textColor= new Color(1,1,0);
		GUI.Label(new Rect(298*scrfactor,0,100*scrfactor,60* scrfactor),timer.ToString());
		
	}

	void AnimaFichasFinal()
	{
		// Tiles Ficha1 to Ficha20 that still exist are told to run Finaliza; DontRequireReceiver
		// keeps a tile without that method from raising an error.
		for(int numFicha=1; numFicha<21;numFicha++)
		{
			string nombreFicha="Ficha"+numFicha;
			GameObject ficha=GameObject.Find(nombreFicha);
			if(ficha)
				ficha.SendMessage("Finaliza",SendMessageOptions.DontRequireReceiver);
		}
	}
	
	// Update is called once per frame

	void Update () {
		// While the round is over, each frame moves the overlay colour and Gato's position a
		// fraction of the way toward their targets, so both ease in rather than jump.
		if (Aciertos==10||Saliendo)
		{
			Fundido.GetComponent<GUITexture>().color=Color.Lerp(Fundido.GetComponent<GUITexture>().color,ColorFunde,1.2f*Time.deltaTime);
			Gato.transform.position=Vector3.Lerp(Gato.transform.position,new Vector3(0,0,-4.7f),3.0f*Time.deltaTime);
		}

		if (TAnim>0)
		{
			// Example: TAnim 1.0 after a match reaches zero two seconds later, and LimpiaPosturas
			// returns the character to idle.
			TAnim-=0.5f*Time.deltaTime;
			if (TAnim<0)
			{
				TAnim=0;
				LimpiaPosturas();
			}
		}
		
		// First Escape opens the end screen through Salir; a second one, with Saliendo set, leaves
		// for ActionCheck.
		if (Input.GetKeyUp(KeyCode.Escape))
		{
		
			if (Saliendo)
				Application.LoadLevel("ActionCheck");
			else
				Salir();
				
		}

		// A mismatched pair left alone turns back after TiempoEspera seconds with no penalty, and
		// Cuenta resets so the next tap starts a new turn.
		if (Fallo&&Time.time-Tiempo>TiempoEspera)
		{
			Ficha1.SendMessage("Gira");
			Ficha2.SendMessage("Gira");
			Fallo=false;
			Cuenta=0;
		}
		
		hit=false;
		if (Input.GetMouseButtonDown(0)) {
			
			
			

			Ray ray=Camera.main.ScreenPointToRay(Input.mousePosition);
			// Only a left-button press this frame casts, reaching 20 units from the main camera.
			hit=Physics.Raycast(ray,out hitInfo,20.0f);
			
		}
		if (hit)
		{
			
			// Taps on the object named Fondo are ignored and end this frame's Update.
			if (hitInfo.transform.gameObject.name=="Fondo")
			{
				hit=false;
				return;
			}
			
			// A hit on an object named Plane sets the count to one without recording a tile; if a
			// mismatch is still showing, it is turned back at once at a cost of one point, never
			// below zero.
			if (hitInfo.transform.gameObject.name=="Plane")
			{
				Cuenta=1;
				if (Fallo)
				{
					Ficha1.SendMessage("Gira");
					Ficha2.SendMessage("Gira");
					Fallo=false;
					Debug.Log("Fallo");
					Cuenta=0;
					PuntosPartida--;
					if (PuntosPartida<0)
						PuntosPartida=0;
				}
				
			}else
			{	
				if (Cuenta<2)
					hitInfo.transform.gameObject.SendMessage("Gira");
				Cuenta++;
				
				if (Cuenta==1)
				{	if (Fallo)
					{
						Ficha1.SendMessage("Gira");
						Ficha2.SendMessage("Gira");
						Fallo=false;
						Debug.Log("Fallo");
						PuntosPartida--;
						if (PuntosPartida<0)
							PuntosPartida=0;
						
				       }
					
					Ficha1=hitInfo.transform.gameObject;
					Ficha2=null;
					GetComponent<AudioSource>().PlayOneShot(SPulsa);
					
					
				}
				if (Cuenta==2)
				{
					Ficha2=hitInfo.transform.gameObject;
					
					// Tiles are compared by main texture rather than by material object, because
					// reading Renderer.material gives each renderer its own material instance.
					Material m1=Ficha1.transform.Find("Plane").GetComponent<Renderer>().material;
					Material m2=Ficha2.transform.Find("Plane").GetComponent<Renderer>().material;
				    // Every comparison counts as a turn, matched or not.
				    Tiradas++;
					
					if (m1.mainTexture==m2.mainTexture)
					{
						Debug.Log("Pareja");
						// Bloquea goes to both matched tiles, and the match adds 10 points.
						Ficha1.SendMessage("Bloquea");
						Ficha2.SendMessage("Bloquea");
						Cuenta=0;
						Aciertos++;
						PuntosPartida+=10;
						
						LimpiaPosturas();
						// Integer Random.Range excludes 3, so post is 0, 1 or 2; 0 leaves the
						// character in its current pose.
						int post=UnityEngine.Random.Range(0,3);
						
						switch(post) {
						case 1:
							   anim.CrossFade("Jump",0);
							   break;
					    case 2:
							   anim.SetBool("Rest",true);
							   break;
						}
	
						TAnim=1.0f;
						// The tenth pair wins: the next level is stored, and the round score plus
						// a time bonus is added to the saved coin total.
						if (Aciertos>9)
						{
							LimpiaPosturas();
							GetComponent<AudioSource>().PlayOneShot(SGanada);
							int nivel=Level;
							nivel++;
							PlayerPrefs.SetInt("Nivel",nivel);
							
							// Bonus is 180 minus elapsed seconds, floored at zero and truncated;
							// winning at 95.4 s with 100 points gives 100 + 84 = 184.
							float bono=180.0f-Time.timeSinceLevelLoad;
							if (bono<0)
								bono=0;
							
							PuntosPartida=PuntosPartida+(int)bono;
							// Reads the stored total again instead of using Puntos, then writes it
							// and flushes with PlayerPrefs.Save.
							int puntosini=PlayerPrefs.GetInt("puntos");
							
							puntosini+=PuntosPartida;
							Puntos=puntosini;
							PlayerPrefs.SetInt("puntos",puntosini);
							PlayerPrefs.Save();
							
							anim.SetBool("Juega",true);
							
							TAnim=5;
							AnimaFichasFinal();
						}
						else
							GetComponent<AudioSource>().PlayOneShot(SPareja);
					}else
					{
						Debug.Log("No Pareja");
						Cuenta=0;
					    // Mismatch: the time is stamped so the pair turns back after TiempoEspera,
					    // and a damaged pose plays for one second of TAnim.
					    Fallo=true;
						Tiempo=Time.time;
						GetComponent<AudioSource>().PlayOneShot(SError);
						LimpiaPosturas();
						anim.CrossFade("DAMAGED00",0);
						TAnim=0.5f;
					
					}
					
				}
			}
			
			
		}
		
	}
}
