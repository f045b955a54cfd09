/*
 * Runs the player side of a timed round. Awake caches components and starts the round. OnGUI turns
 * elapsed time into the Regresivo countdown and draws the damage bar, score and timer. Enemy
 * weapon triggers raise the damage counter Dolor, and hits are rate-limited by the Recibe
 * cool-down that FixedUpdate decays. Once Regresivo reaches 0, RecibePuntos and triggers are
 * ignored, FixedUpdate calls Final to store the score, and Update fades the background.
 */
using UnityEngine;

public class chanentrena : MonoBehaviour {

	 
	
	public GUISkin Marcador;
	public GUITexture FondoColor;
	
	public float speed = 6.0f;            
	public float flashSpeed = 5f;              
	public Color flashColour = new Color(1f, 0f, 0f, 0.1f);
	public Color finalColour = new Color(0f, 0f, 0f, 0.8f);

//ataque ,estado previo
	private float Recibe;
	private int Dolor;
	public Texture progressBarFull;
	
	private Animator anim;               
	private AnimatorStateInfo currentBaseState;  
	
	
	private float orgColHight;
	private Vector3 orgVectColCenter;
	
	private CapsuleCollider col;
	
	
	
	private Vector3 velocity;
	
	
public float rotateSpeed = 2.0f;
public float animSpeed = 1.5f;
	
	
	private static Vector3	PosIni; //salida de animación para evitar corte

public float forwardSpeed = 7.0f;
public float jumpPower = 3.0f;
public float backwardSpeed = 2.0f;		// 後退時の速度

public AnimationClip[] animations;
public AudioClip CogeEspada;
public GameObject EspadaPlayer;
public AudioClip Queja;
bool    damaged;

private float scrfactor=1.0f;
private float xx;
private float yy;
private bool Quieta=false;
private int Puntos=0;
private float ang;


public int 	Duracion=300; //Tiempo máx en segundos

private Rigidbody playerRigidbody;          // Reference to the player's rigidbody.
private Vector3 movement;                   // The vector to store the direction of the player's movement.
private float TiempoIni=0;
private int Regresivo=0;

private float time_atack=0;
private bool Guardado=false;

public GameObject[] Pelucas; 
public GameObject loading; 
public GameObject Mandos; 


/// <summary>
/// Points sent after the countdown has hit 0 are dropped, so the shown and saved score stays
/// frozen.
/// </summary>
public void RecibePuntos(int p)
{
	if (Regresivo==0) return;
	Puntos+=p;
}	


void Awake ()
	 {
		 
playerRigidbody = GetComponent<Rigidbody>();
anim = GetComponent<Animator>();
col = GetComponent<CapsuleCollider>();

		orgColHight = col.height;
		orgVectColCenter = col.center;
		PosIni=transform.position;
		TiempoIni=Time.time;
		// Any nonzero value keeps the round live until the first OnGUI replaces it with Duracion
		// minus elapsed seconds.
		Regresivo=11;

	}



void OnTriggerEnter (Collider other)
	{
		Debug.Log(other.gameObject.name);
		if (Regresivo==0) return;	
		if (other.gameObject.name=="Espada")
		{ 
			GetComponent<AudioSource>().PlayOneShot(CogeEspada);
			GameObject.Destroy(other.gameObject,0.2f);
			EspadaPlayer.SetActive(true);
		}

		// Recibe is set to 10 and FixedUpdate decays it by 4 per second, so at most one hit counts
		// every 2.5 seconds or so.
		if ((other.gameObject.tag=="ArmaEnemiga") && (Recibe==0))
		{ 
			GetComponent<AudioSource>().PlayOneShot(Queja);
			damaged = true;
			anim.CrossFade("DAMAGED00", 0.1f);
			Recibe=10; 
			Dolor++;
			// The eleventh counted hit plays the heavier animation, resets Dolor and halves the
			// score with integer division, for example 75 becomes 37.
			if (Dolor>10)
			{	anim.CrossFade("DAMAGED01", 0.4f);
				Dolor=0;
				Puntos=Puntos/2;
			}
		}
	}


void OnGUI()
{
	if (Application.isLoadingLevel) return;

	Marcador.box.fontSize=(int)(20.0f*scrfactor);
	Marcador.label.fontSize=(int)(30.0f*scrfactor);
	
	GUI.skin=Marcador;
	int ww=(int)(200.0f*scrfactor);
	int hh=(int)(25.0f*scrfactor);
	
	if (Regresivo==0)
	{
		Marcador.label.fontSize=(int)(100.0f*scrfactor);
		GUI.Label(new Rect(0,Screen.height/2-60.0f*scrfactor,Screen.width,120.0f*scrfactor),Puntos.ToString());
		return;
	}
	
	// The countdown is only updated here, in whole seconds. For example, Duracion 300 with 12.7 s
	// elapsed gives 288.
	int tt=(int)(Time.time-TiempoIni);
	Regresivo=Duracion-tt;
	if (Regresivo<0) Regresivo=0;
	
	// Integer width ww*Dolor/10, so with ww 200 and Dolor 7 the bar is 140 pixels wide. Dolor
	// never stays above 10, so the bar never exceeds the box.
	GUI.DrawTexture(new Rect(Screen.width/2-ww/2,10.0f*scrfactor,ww*Dolor*10/100,hh),progressBarFull);

	GUI.Box(new Rect(Screen.width/2-ww/2,10.0f*scrfactor,ww,hh),Dolor.ToString()); //daño
	GUI.Label(new Rect(Screen.width/2-ww/2,32.0f*scrfactor,ww,32.0f*scrfactor),Puntos.ToString()); //puntos
	GUI.Label(new Rect(5.0f*scrfactor,5.0f*scrfactor,50.0f*scrfactor,32.0f*scrfactor),Regresivo.ToString()); //tiempo
	
	
	
}

void Start()
{
	float res;
	res=Screen.dpi;
	Debug.Log("Res: "+res);
	// The factor is dpi divided by 144, then floored. For example, 326 dpi gives 2.26, which
	// becomes 2. An unknown dpi of 0, or anything under 144, gives 1.
	if (res!=0)
		{ scrfactor=  2.0f*res/288; }
	if (res<144)
		scrfactor=1.0f;


	scrfactor=Mathf.Floor(scrfactor);
	
	FondoColor.pixelInset=new Rect(0,0,Screen.width,Screen.height);
	loading.SetActive(false);
	
	
	// Background music plays only when the "Musica" preference is exactly 1.
	if (PlayerPrefs.GetInt("Musica")==1) 
		GameObject.Find("MusicaFondo").GetComponent<AudioSource>().mute=false;
	else
		GameObject.Find("MusicaFondo").GetComponent<AudioSource>().mute=true;
	
	
}



public bool Atacando()
{
	// time_atack holds the Time.time of the last Ataca1, and FixedUpdate zeroes it 0.3 s later, so
	// this reports that window.
	if (time_atack>0.09f) return true;
	return false;
}

public bool EsFinal()
{	if (Regresivo==0) return true;
	return false;
}

public void Ataca1()
{
	if (Quieta) return;
	time_atack=Time.time;

	PosIni=transform.position;

	// Plays the first clip with no blend, so the animations array needs at least one entry.
	anim.CrossFade(animations[0].name,0.0f);
}



public void Salta()
{
	if (Quieta) return;
	anim.CrossFade("Jump", 0.5f);
}




void Final()
{
	
	
		// FixedUpdate calls Final every step after the round ends, and Guardado makes the save
		// happen once.
		if (!Guardado)
		{
		
		
		// The round score is capped at 500 and then added to the stored total. For example, 620
		// with 1000 stored saves 1500.
		if (Puntos>500) Puntos=500;
		
		if (PlayerPrefs.HasKey("puntos")) Puntos+=PlayerPrefs.GetInt("puntos");
	PlayerPrefs.SetInt("puntos",Puntos);
		Guardado=true;
		Mandos.GetComponent<Canvas>().enabled=false;

	
		}

	
}


public void Salir()
{
	loading.SetActive(true);
	Application.LoadLevel(1);
}






void Update()
{ 
                // If the player has been damaged...
                if(damaged)
                {
                    // ... set the colour of the background to the flash colour.
                    FondoColor.color = flashColour;
                }
                // Otherwise...
				else
                {
					// After the end, the background eases toward finalColour. During play it eases
					// toward transparent, moving about 8% of the way per frame at 5 × 0.016 s.
					if (Regresivo==0)
					{
						
                    FondoColor.color = Color.Lerp (FondoColor.color, finalColour, flashSpeed * Time.deltaTime);
					}
					else
					{
                    FondoColor.color = Color.Lerp (FondoColor.color, Color.clear, flashSpeed * Time.deltaTime);
					}
                }

                // Reset the damaged flag.
                damaged = false;

	if (Input.GetKeyDown(KeyCode.Escape))
	{
		Salir();
	}


}














void FixedUpdate()
{ 
	if (Time.time-time_atack>0.3)
	{
	if (time_atack>0)
	time_atack=0;
	}

	// The cool-down below is skipped once the round has ended.
	if (Regresivo==0) 
	{	Final();
		return; }
	

	if (Recibe>0) 
	{	Recibe-=4.0f*Time.deltaTime; //delay entre dolores
		if (Recibe <0) Recibe=0;
	}
	
	
	
}
}
