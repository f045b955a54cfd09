/*
 * Runs a virtual pet creature: its look comes from a stored genome, and it keeps four need levels
 * (mood, food, cleanliness, sleep) plus a sickness value that is shared by every instance. Start
 * builds a random genome, overwrites it from PlayerPrefs, applies it to the mesh, loads the levels
 * and then lowers them by how many days have passed. Update decays the needs, moves jumps, lets a
 * sleeping creature recover, and handles touches and releases. Much of the behaviour depends on
 * the GameObject name, because the same script runs in several scenes. Each level has a float that
 * holds the exact value and an int copy that buttons and PlayerPrefs receive.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using System.Diagnostics;
using System.Security.Cryptography;
using System.Text;

public class bixoprincipal : MonoBehaviour {

	/// <summary>
	/// Genome of one creature; these defaults only hold until AsignaClases and LeeAdn overwrite
	/// them in Start.
	/// </summary>
	class MiAdn
	{
		public Color ColorOjo = new Color(0, 0, 1);
		public Color ColorPiel = new Color(0.5f, 0.5f, 1);
		public int SepOjos = 1;
		public int TamOjo = 95;
		public int Aspecto = 100;
		public int Forma;
		public int Piel;
		public int Boca;
		public string Nombre;
	}
	
	Vector3 EscalaAct;
	Vector3 PosInicial;
	Quaternion Cabeza;
	public int NumBixos = 1;		// De momento solo uno
	public Renderer MatPiel;
	public Text Info;
	int Bixoactual;
	int Piel;
	public AudioClip Beep;
	public AudioClip RuidoToca;
	public Mesh[] Aspectos;
	public Texture[] Pieles;
	public GameObject Loading;
	/// <summary>
	/// Jump phase: 0 on the ground, 1 rising, 2 falling back to PosInicial.
	/// </summary>
	int Saltando;
	float EstadoFlo;
	public AudioClip RuidoSalta;
	public AudioClip RuidoAterriza;
	public AudioClip RuidoMastica;
	public AudioClip Ronron;
	public AudioClip Ruidocierra;
	public AudioClip Ruidoabre;
	bool Durmiendo;	
	public AudioClip Miau;
	/// <summary>
	/// Sickness from 0 to 100; at 100 the creature cannot jump, shows the sick texture and gains no
	/// mood from petting.
	/// </summary>
	public static int Enfermo;

	public static int Suenio;

	int Estado;
	int Comida;
	int Suciedad;
	float ComidaF;
	float SuenioF;
	float SuciedadF;
	public static int DiasVida;
	int Girando;
	int ContaGiros = 2;				// Veces que ha girado
	Quaternion giroInicial;
	public Texture textSucio;
	public Texture textLimpio;
	public Texture textEnfermo;

	public Text InfoSuenio;
	public Text DiasVidaInfo;

	public SkinnedMeshRenderer Meshgato;
	public Animator anim;

	MiAdn AdnOrig = new MiAdn();
	MiAdn[] ADN;
	public GameObject Tapa;
	Quaternion TapaRot;
	/// <summary>
	/// Seconds left in the current reaction; while it is above zero ActuaGato does nothing and
	/// Update skips the need decay.
	/// </summary>
	float TActuando;
	bool Sonando;
	bool BotonesOk;
	bool AbriendoBaul;
	/// <summary>
	/// Purr cooldown in seconds, so the purr is not restarted on every frame of a touch.
	/// </summary>
	float Ronroneando;


	/// <summary>
	/// Sets both the floats and the int copies, because the next decay step rebuilds the ints from
	/// the floats.
	/// </summary>
	public void RecibeMagia()
	{
		SuenioF = 100;
		SuciedadF = 100;
		ComidaF = 100;
		EstadoFlo = 100;
		Estado = 100;
		Comida = 100;
		Suenio = 100;
		Suciedad = 100;
		ActualizaBotones();
	}
	public void AbreBocaCome()
	{
		LimpiaPosturas();
		anim.CrossFade("Tumbadito",0.2f);
	}
	
	public void AnimaSalta()
	{
		LimpiaPosturas();
		anim.CrossFade("A_jump_idle",0.1f);
	}

	/// <summary>
	/// The 1.5 pitch stays on the AudioSource until the random meow in Update sets a new pitch.
	/// </summary>
	public void Mastica()
	{
		anim.CrossFade("A_eat",0.05f);
		GetComponent<AudioSource>().pitch = 1.5f;
		GetComponent<AudioSource>().PlayOneShot(RuidoMastica);
	}
	/// <summary>
	/// Starts at most one reaction every 2 seconds; LimpiaPosturas clears the bool left by an
	/// earlier reaction before a new animation is chosen.
	/// </summary>
	void ActuaGato()
	{
		if (TActuando > 0) return;
		TActuando = 2;
		LimpiaPosturas();
		// The integer Random.Range excludes its upper bound, so the result is 0 to 6 and every
		// case can be picked.
		switch(Random.Range(0,7))
		{
		case 0: anim.CrossFade("A_Salta",0.2f); break;
		case 1: anim.CrossFade("A_punch_M",0.2f); break;
		case 2: anim.CrossFade("Tumbadito",0.2f); break;
		case 3: anim.CrossFade("D_chodai",0.2f); break;
		case 4: anim.CrossFade("A_play",0.2f); break;
		case 5: anim.CrossFade("A_hang",0.2f); break;
		case 6: anim.SetBool("Trepa",true); break;
		}
	}
	
	/// <summary>
	/// Replaces the random genome of the current creature with stored values; an int key that was
	/// never saved reads as 0, so it still replaces the random value.
	/// </summary>
	void LeeAdn()
	{
		string col = PlayerPrefs.GetString("ColorOjo");
		//' -RGBA(0.000,1.000,1.000,0.980)
		UnityEngine.Debug.Log(col + " ojo...  ");
		
		ADN[Bixoactual].ColorOjo = ParseColor(col);
		ADN[Bixoactual].ColorPiel = ParseColor(PlayerPrefs.GetString("ColorPiel"));
		ADN[Bixoactual].SepOjos = PlayerPrefs.GetInt("SepOjos");
		ADN[Bixoactual].TamOjo = PlayerPrefs.GetInt("TamOjos");
		ADN[Bixoactual].Aspecto = PlayerPrefs.GetInt("Aspecto");
		ADN[Bixoactual].Forma = PlayerPrefs.GetInt("Forma");
		ADN[Bixoactual].Piel = PlayerPrefs.GetInt("Piel");
		ADN[Bixoactual].Boca = PlayerPrefs.GetInt("Boca");
		ADN[Bixoactual].Nombre = PlayerPrefs.GetString("Nombre");

	}

	/// <summary>
	/// Integer ranges exclude the upper bound: Forma is 0 to 2 and Piel is 0 to 4, which FijaAdn
	/// uses as indexes into Aspectos and Pieles.
	/// </summary>
	void AsignaClases(int n)
	{
		ADN[n].ColorOjo = new Color(Random.Range(0.1f, 1f) , Random.Range(0.1f, 1f), Random.Range(0.1f, 1f));
		ADN[n].ColorPiel = new Color(Random.Range(0.6f, 1f) , Random.Range(0.5f, 1f), Random.Range(0.6f, 1f));
		ADN[n].SepOjos = Random.Range(-10, 55);
		ADN[n].TamOjo = Random.Range(85, 110);
		ADN[n].Aspecto = Random.Range(85, 115);
		ADN[n].Forma = Random.Range(0, 3);
		ADN[n].Piel = Random.Range (0, 5);
		ADN[n].Boca = Random.Range (0, 4);
	}

	/// <summary>
	/// Only sets the phase; Update moves the creature and plays the landing sound.
	/// </summary>
	public void Salta()
	{
		if (transform.name == "criaturacocina") return;
		if (Enfermo == 100) return;
		Saltando = 1;
		GetComponent<AudioSource>().PlayOneShot(RuidoSalta);
	}

	/// <summary>
	/// Only the object named "criatura" pushes its levels to the four buttons, which are looked up
	/// by name on every call.
	/// </summary>
	void ActualizaBotones()
	{
		if (transform.name!="criatura") return;
		GameObject.Find("BtnEstado").GetComponent("controlboton").SendMessage("SetInfo", Estado, SendMessageOptions.DontRequireReceiver);
		GameObject.Find("BtnComida").GetComponent("controlboton").SendMessage("SetInfo", Comida, SendMessageOptions.DontRequireReceiver);
		GameObject.Find("BtnBanyo").GetComponent("controlboton").SendMessage("SetInfo", Suciedad, SendMessageOptions.DontRequireReceiver);
		GameObject.Find("BtnSuenyo").GetComponent("controlboton").SendMessage("SetInfo", Suenio, SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Rates are per second of calls: food 0.2, dirt 0.1, sleep and mood 0.05. Update only calls
	/// this during one second out of every ten, so food falls from 100 to 0 in about 5000 seconds
	/// of play.
	/// </summary>
	void ActualizaEstados()
	{
		if (transform.name!="criatura") return;
		SuenioF -= 0.05f * Time.deltaTime;
		SuciedadF -= 0.1f * Time.deltaTime;
		ComidaF -= 0.2f * Time.deltaTime;
		EstadoFlo -= 0.05f * Time.deltaTime;
		
		if (SuenioF < 0) SuenioF = 0;
		if (SuciedadF < 0) SuciedadF = 0;
		if (ComidaF < 0) ComidaF = 0;
		if (EstadoFlo < 0) EstadoFlo = 0;
		
		Comida = (int)ComidaF;
		Suenio = (int)SuenioF;
		Suciedad = (int)SuciedadF;
		Estado = (int)EstadoFlo;


		
		// Buttons are only refreshed when a level lands on a multiple of ten, such as 90 or 80.
		if (Comida % 10 == 0) GameObject.Find("BtnComida").GetComponent("controlboton").SendMessage("SetInfo", Comida, SendMessageOptions.DontRequireReceiver);
		if (Suciedad % 10 == 0) GameObject.Find("BtnBanyo").GetComponent("controlboton").SendMessage("SetInfo", Suciedad, SendMessageOptions.DontRequireReceiver);
		if (Suenio % 10 == 0) GameObject.Find("BtnSuenyo").GetComponent("controlboton").SendMessage("SetInfo", Suenio, SendMessageOptions.DontRequireReceiver);

		PonSucio();
	}
	/// <summary>
	/// Material slot 1 shows the skin state; sickness wins over dirt, and below 30 the skin looks
	/// dirty. A texture is only assigned when it differs.
	/// </summary>
	void PonSucio()
	{
		if (Enfermo == 100) 
		{
			Meshgato.materials[1].mainTexture = textEnfermo;
			return;
		}
		if (Suciedad < 30) 
		{ 
			if (Meshgato.materials[1].mainTexture != textSucio) Meshgato.materials[1].mainTexture = textSucio; 
		}
		else 
		{ 
			if (Meshgato.materials[1].mainTexture != textLimpio) Meshgato.materials[1].mainTexture = textLimpio; 
		}
	}
	/// <summary>
	/// Each dose removes 50, so two doses clear full sickness.
	/// </summary>
	public void RecibeMedicina()
	{
		Enfermo -= 50;
		if (Enfermo < 0) Enfermo = 0;
		PlayerPrefs.SetInt("Enfermo", Enfermo);
		PonSucio();
		GetComponent<AudioSource>().PlayOneShot(RuidoSalta);
	}

	/// <summary>
	/// Each bath adds 1 to sickness, plus 1 for each genome trait outside its band, so up to 4 per
	/// bath. Example: SepOjos 50, TamOjo 95 and Aspecto 110 add 3. At 100 the mood drops to 10.
	/// </summary>
	public void BanioTotal()
	{
		PlayerPrefs.SetInt("Suciedad", 100);
		Suciedad = 100;
		SuciedadF = 100;
		Enfermo++;
		if ((ADN[Bixoactual].SepOjos>45) || (ADN[Bixoactual].SepOjos<-5)) Enfermo++;
		if ((ADN[Bixoactual].TamOjo>100) || (ADN[Bixoactual].TamOjo<90)) Enfermo++;
		if ((ADN[Bixoactual].Aspecto>100) || (ADN[Bixoactual].Aspecto<87)) Enfermo++;
		if (Enfermo>100) Enfermo = 100;
		PlayerPrefs.SetInt("Enfermo", Enfermo);
		if (Enfermo==100)
		{
			EstadoFlo = 10;
			Estado = 10;
		}
		PonSucio();
		UnityEngine.Debug.Log("Lavado total");
		PlayerPrefs.Save();
	}
	/// <summary>
	/// A key that is missing gets a default between 60 and 63. The floats are copied from the ints
	/// so that decay continues from the loaded values.
	/// </summary>
	void CargaEstados()
	{
		if (PlayerPrefs.HasKey("Estado"))		// Estado
		{
			Estado = PlayerPrefs.GetInt("Estado");
		}
		else Estado = 60;
		EstadoFlo = Estado;
	
		if (PlayerPrefs.HasKey("Suenio"))
		{
			Suenio = PlayerPrefs.GetInt("Suenio");
		}
		else Suenio = 61;
	

		if (PlayerPrefs.HasKey("Suciedad"))
		{
			Suciedad = PlayerPrefs.GetInt("Suciedad");
		}
		else Suciedad = 62;
	
		if (PlayerPrefs.HasKey("Comida"))
		{
			Comida = PlayerPrefs.GetInt("Comida");
		}
		else Comida = 63;

		if (PlayerPrefs.HasKey("Enfermo"))
		{
			Enfermo = PlayerPrefs.GetInt("Enfermo");
		}
		else Enfermo = 0;

		ComidaF = Comida;
		SuenioF = Suenio;
		SuciedadF = Suciedad;
		PonSucio();


	}
	/// <summary>
	/// Order matters: the genome must exist before FijaAdn, and the levels must be loaded before
	/// the day-gap penalties overwrite the floats.
	/// </summary>
	void Start () 
	{
		Girando = 0;
		if (Tapa)
			TapaRot = Tapa.transform.localRotation;
		Cabeza = transform.localRotation;
		PosInicial = transform.position;
		giroInicial = transform.rotation;
		Bixoactual = 0;		// La base
		ADN = new MiAdn[NumBixos];
		EscalaAct = transform.localScale;
		// Lee Adn de la base o crea ADN aleatorio


		ADN[0] = new MiAdn();
		// The random genome is written first and then replaced by the stored one; index 0 is the
		// same as Bixoactual.
		AsignaClases(0);
		LeeAdn();
		FijaAdn(0);	// En escena

		Durmiendo = false;
		LimpiaPosturas();
		// Set after LimpiaPosturas, which would otherwise clear the Duerme flag again.
		if (gameObject.name == "criaturahabita") 
		{
			Durmiendo = true;
			anim.SetBool("Duerme",true);

		}
		
		CargaEstados();
		
		// DIAS DE VIDA <<<<<<<<
		System.DateTime epochStart = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
     	double timestamp = (System.DateTime.UtcNow - epochStart).TotalSeconds;
		
		int Dias = PlayerPrefs.GetInt("Nacimiento");
		// The birth time is stored as whole seconds; example: 259200 seconds since birth / 86400
		// gives 3 days.
		DiasVida = Mathf.FloorToInt((float)(timestamp - Dias) / 86400);

		// A missing birth key reads as 0, which gives a count far above 1000, so on the first run
		// the birth time is set to now.
		if ((DiasVida < 0) || (DiasVida > 1000)) 
		{
			DiasVida = 0;
			PlayerPrefs.SetInt("DiasVida", 0);
			PlayerPrefs.SetInt("Nacimiento", (int) timestamp);
		}
		
		if (DiasVidaInfo)
			DiasVidaInfo.text = DiasVida.ToString();
		int DiasOld = 0;
		if (PlayerPrefs.HasKey("DiasVida")) 
		{
			DiasOld = PlayerPrefs.GetInt("DiasVida");
		}
		if ((DiasOld > 0) || (DiasOld<100))
		{
			// The thresholds run in rising order, so a larger gap overrides the earlier values;
			// example: a gap of 2 days leaves dirt 20, mood 50, food 20 and sleep 30. Only the
			// floats change here.
			if ((DiasVida - DiasOld) >= 1 )
			{
				SuciedadF = 20;
				EstadoFlo = 70;
				ComidaF = 50;
			}
			if ((DiasVida - DiasOld) >= 2 )
			{
				SuciedadF = 20;
				EstadoFlo = 50;
				ComidaF = 20;
				SuenioF = 30;
			}
			if ((DiasVida - DiasOld) >= 3 )
			{
				SuciedadF = 10;
				EstadoFlo = 10;
				ComidaF = 20;
				SuenioF = 10;
			}
		}
		// Stores today's count so that the next start measures its gap from now.
		PlayerPrefs.SetInt("DiasVida", DiasVida);
	}
	/// <summary>
	/// The scale is reset to EscalaAct, stretched on x by Aspecto percent, and then stored;
	/// example: x 1.0 with Aspecto 110 becomes 1.1.
	/// </summary>
	void FijaAdn(int c)
	{
		transform.localScale = EscalaAct;
		Meshgato.sharedMesh = Aspectos[ADN[c].Forma]; // << Cabeza
		
		Meshgato.material.mainTexture = Pieles[ADN[c].Piel];	// << Piel
		Meshgato.material.color = ADN[c].ColorPiel;	// << Color Piel
		
		float xx = ADN[c].Aspecto/100f * transform.localScale.x;
		transform.localScale = new Vector3 (xx, transform.localScale.y, transform.localScale.z );
		EscalaAct = transform.localScale;

	}
	void Update () 
	{
		if (AbriendoBaul)
		{
			// Rotates the lid by -30 degrees per second while its x angle is 0 or wraps above 300,
			// so it opens 60 degrees in about 2 seconds and then stops.
			if ((Tapa.transform.eulerAngles.x > 300) || (Tapa.transform.eulerAngles.x == 0))
			{
				Tapa.transform.Rotate(new Vector3(-30*Time.deltaTime, 0, 0));
				
			}
			else AbriendoBaul = false;
		}

		// Pushes the levels once on the first frame, after the other objects have run their Start.
		if (!BotonesOk)
		{
			ActualizaBotones();
			BotonesOk = true;
		}
		
		
		if (TActuando > 0)
		{
			TActuando -= Time.deltaTime;
			if (TActuando < 0)
			{
				TActuando = 0;
				UnityEngine.Debug.Log("YA ");
			}

		}
		if (Ronroneando > 0)
		{
			Ronroneando -= Time.deltaTime;
			if (Ronroneando < 0)
			{
				Ronroneando = 0;
			}
			
		}
		// Every frame during seconds 10, 20, 30 and so on passes this test, so decay runs for a
		// whole second and the meow has a 1 in 20 chance on each of those frames.
		if ((Mathf.FloorToInt(Time.timeSinceLevelLoad) % 10 == 0) && (Time.timeSinceLevelLoad>5) &&(transform.name == "criatura"))
		{
			if (TActuando==0) 
			{
				ActualizaEstados();
				if (Random.Range(0, 20) == 5)
				{
					GetComponent<AudioSource>().pitch = Random.Range(0.9f, 1.1f);
					GetComponent<AudioSource>().PlayOneShot(Miau);
					ActuaGato();
				}
			}
		}
		// Rises at 10 units per second until world y passes 6.46, then falls at the same speed and
		// snaps back to the position recorded in Start.
		if (Saltando == 1)
		{
			Vector3 p2 = transform.position;
			p2.y += 10 * Time.deltaTime;
			transform.position = p2;
			if (p2.y > 6.46f)
			{
				Saltando = 2;
			}
		}
		if (Saltando == 2)
		{
			if (transform.position.y > PosInicial.y)
			{
				Vector3 p2 = transform.position;
				p2.y -= 10 * Time.deltaTime;
				transform.position = p2;
				if (transform.position.y < PosInicial.y)
				{
					transform.position = PosInicial;
					Saltando = 0;
					GetComponent<AudioSource>().PlayOneShot(RuidoAterriza);
				} 
			} 
		}
		
		// A sleeping creature recovers 0.2 sleep per second and ignores all input because of the
		// return.
		if (Durmiendo)
		{

			SuenioF += 0.2f * Time.deltaTime;
			if (SuenioF > 100) SuenioF = 100;
			Suenio = (int) SuenioF;
			InfoSuenio.text = Suenio.ToString();
			return;

		}


		if (transform.name == "criaturabanio")
		{
			return;
		}

		
		if (transform.name == "criaturacocina")
		{
			return;
		}


		// While the button or touch is held, casts a ray up to 50 units from the main camera on
		// every frame.
		if (Input.GetMouseButton(0))
		{
			
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			
			bool IsHit = Physics.Raycast(ray, out hit, 50.0f);
			
			if (IsHit) 
			{
				Comida = (int)ComidaF;
				Suenio = (int)SuenioF;
				Suciedad = (int)SuciedadF;
				
				string cual =  hit.transform.gameObject.name;
				UnityEngine.Debug.Log(cual);
				if (cual == "criatura")
				{
					// The belly-up pose starts with a 1 in 300 chance per frame and locks
					// reactions for 3 seconds; touches in that pose purr, at most once every 3
					// seconds.
					if ((anim.GetBool("Panza")) && (Ronroneando == 0))
					{
						GetComponent<AudioSource>().PlayOneShot(Ronron);
						Ronroneando = 3;
					}

					if ((Random.Range(0, 300) == 8) && (!anim.GetBool("Panza")))
					{
						anim.SetBool("Panza", true);
						TActuando = 3;
					}
					else 
					{
						if (!anim.GetBool("Panza"))
						ActuaGato();
					}
                    // Petting adds 2 mood per second unless the creature is fully sick, and rubs
                    // off 1.1 cleanliness per second.
                    if (Enfermo < 100)
					{
						EstadoFlo += 2 * Time.deltaTime;
						GameObject.Find("Particulas").GetComponent<ParticleSystem>().enableEmission = true;
					}
					if (EstadoFlo > 100) EstadoFlo = 100;
					Estado = (int) EstadoFlo;

					SuciedadF -= 1.1f * Time.deltaTime;
					if (SuciedadF < 0) SuciedadF = 0;
					
					// Saves and refreshes only on even mood values; reaching exactly 90 triggers a
					// jump and moves the mood to 91, so it jumps once on the way up.
					if ((Estado % 2 == 0) && (GameObject.Find("BtnEstado")))
					{
						PlayerPrefs.SetInt("Estado", Estado);
						ActualizaBotones();
						if ((Estado == 90) && (Enfermo < 100))
						{
							Saltando = 1;
							Estado ++;
							EstadoFlo = 91;
						}
					}
					// Sonando limits the touch sound to one per press; the release resets it.
					if (!Sonando)
					{
						GetComponent<AudioSource>().PlayOneShot(RuidoToca);
						Sonando = true;
					}

				} else
				{
					// Touches in the top fifth of the screen are ignored; other points are
					// mirrored around the screen centre, divided by 20, and the creature turns
					// toward the result.
					Vector3 mp = Input.mousePosition;
					if (mp.y > (4 * Screen.height)/5) return;
					mp.z= Camera.main.transform.position.z;
					mp.x = -mp.x + Screen.width/2;
					mp.y = Screen.height/2 - mp.y;
					Vector3 v = -Camera.main.WorldToViewportPoint(mp / 20f);
					transform.LookAt(v);
				}
				
			} 
		}
		if (Input.GetMouseButtonUp(0))
		{
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			bool IsHit = Physics.Raycast(ray, out hit, 50.0f);
			if (IsHit) 
			{
				string cual =  hit.transform.gameObject.name;
				if (cual == "Baul")
				{
					// An x angle above 300 starts the opening rotation; any other angle snaps the
					// lid back to the rotation recorded in Start.
					if (Tapa.transform.eulerAngles.x > 300)
					{
						if (!AbriendoBaul) GetComponent<AudioSource>().PlayOneShot(Ruidoabre);

						AbriendoBaul = true;
					}
					else
					{
						Tapa.transform.localRotation = TapaRot;
						GetComponent<AudioSource>().PlayOneShot(Ruidocierra);
						AbriendoBaul = false;
					}
				}
			}
			// On release, the head rotation, the scale and the postures go back to rest, and the
			// petting particles stop.
			if (transform.name != "criaturarealidad")
				transform.localRotation = Cabeza;
			transform.localScale = EscalaAct;
			Sonando = false;
			LimpiaPosturas();
			if (GameObject.Find("Particulas"))
				GameObject.Find("Particulas").GetComponent<ParticleSystem>().enableEmission = false;
		}
	}
	
	/// <summary>
	/// Reads text shaped like "RGBA(r,g,b,a)". Empty or missing text gives white; a part that
	/// fails to parse becomes 0, and too few parts leave the remaining channels at 1.
	/// </summary>
	Color ParseColor(string col)
	{
		float red = 1f;
		float green = 1f;
		float blue = 1f;
		float alpha = 1f;
		try
		{ 
			int st = col.IndexOf("(");
			int fin = col.IndexOf(")") - st-2;
			if (fin < 1) return Color.white;
			string micol = col.Substring(st+1, fin);
			
			string[] cols = micol.Split(',');
			
			float.TryParse(cols[0],out red);
			float.TryParse(cols[1],out green);
			float.TryParse(cols[2],out blue);
			float.TryParse(cols[3],out alpha);
		}
		catch(System.Exception) 
		{
		}
		return new Color(red, green, blue, alpha);
	}
	
	/// <summary>
	/// Copies the int levels into PlayerPrefs before the upload reads them.
	/// </summary>
	public void GrabaEnNube()
	{
		PlayerPrefs.SetInt("Estado", Estado);
		PlayerPrefs.SetInt("Suenio", Suenio);
		PlayerPrefs.SetInt("Suciedad", Suciedad);
		PlayerPrefs.SetInt("Comida", Comida);
		PlayerPrefs.SetInt("Enfermo", Enfermo);
		SubN();
	}
	
	void SubN()
	{
		StartCoroutine(SubeNube());
	}
	
	/// <summary>
	/// Sends the stored look, the current levels and other saved values as a GET query, escaping
	/// only the string fields, then logs the response.
	/// </summary>
	IEnumerator SubeNube() 
	{
		
		string URL = "http://criatura.example/apis/criatura.php?" +
			"accion=grabajugador" +
				"&cliente="+ SystemInfo.deviceUniqueIdentifier
					+"&nombre="+ WWW.EscapeURL(PlayerPrefs.GetString("Nombre"))
					+"&nacimiento="+PlayerPrefs.GetInt("Nacimiento")

			+"&colorojo="+WWW.EscapeURL(PlayerPrefs.GetString("ColorOjo"))
				+"&colorpiel="+	WWW.EscapeURL(PlayerPrefs.GetString("ColorPiel"))


			+"&sepojos="+PlayerPrefs.GetInt("SepOjos")
				+"&tamojos="+PlayerPrefs.GetInt("TamOjos")

			+"&aspecto="+PlayerPrefs.GetInt("Aspecto")
				+"&forma="+PlayerPrefs.GetInt("Forma")

			+"&piel="+PlayerPrefs.GetInt("Piel")
				+"&boca="+PlayerPrefs.GetInt("Boca")

			+"&estado="+Estado
				+"&suenio="+Suenio
				+"&suciedad="+Suciedad
				+"&comida="+Comida
			
			+"&monedas="+PlayerPrefs.GetInt("Monedas")
				+"&fondo="+PlayerPrefs.GetInt("Fondo")
			
			+"&fondoactual="+PlayerPrefs.GetInt("FondoActual")
				+"&props="+PlayerPrefs.GetInt("Props")
			
			+"&propactual="+PlayerPrefs.GetInt("PropActual")
				+"&facebookid="+PlayerPrefs.GetString("FaceBookId")
			;


		UnityEngine.Debug.Log(URL);


		// Send the request to the site and create a download object to get the result.
		WWW hs_post = new WWW(URL);
		yield return hs_post; // Wait until the download is done
		UnityEngine.Debug.Log("Resultado de la consulta web: " + hs_post.text);
		yield return new WaitForSeconds(0.5f);
		StopCoroutine(SubeNube());
	}
	
	/// <summary>
	/// Turns off every posture flag so that flags from earlier animations do not stack in the
	/// Animator.
	/// </summary>
	void LimpiaPosturas()
	{
		anim.SetBool("Anda", false);
		anim.SetBool("Sentado", false);
		anim.SetBool("Salta", false);
		anim.SetBool("Cae", false);
		anim.SetBool("Juega", false);
		anim.SetBool("Trota", false);
		anim.SetBool("Come", false);
		anim.SetBool("DePie", false);
		anim.SetBool("LLora", false);
		anim.SetBool("Duerme", false);
		anim.SetBool("Punch", false);
		anim.SetBool("Suplica", false);
		anim.SetBool("Trepa", false);
		anim.SetBool("Panza", false);
		anim.SetBool("Tumbadito", false);
		anim.SetBool("Habla", false);
	}
	
}
