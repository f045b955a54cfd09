/*
 * Runs a character's idle behaviour: it plays a greeting pose and mouth movement at start, blinks
 * on a timer and eases the body back to its starting position every frame. When this object is
 * named chicamanga and no shop or panel is open, a click raycasts into the scene to make unitychan
 * angry or step another character through its clips. A timer that is reset while the mouse is held
 * fires after 20 idle seconds, swaps the WAIT00 pose and picks a spoken line from the Interface
 * stats.
 */
using UnityEngine;
using System.Collections;

[RequireComponent (typeof (Animator))]

public class IdleChanger : MonoBehaviour {

	private Animator					anim ;
	private AnimatorStateInfo			currentState ;
	private AnimatorStateInfo			previousState ;
	// Audio
	public AudioClip Beep;
	public AudioClip Golpe;
	public AudioClip[] Frases;
	
	public  AnimationClip[] animations;
	/// <summary>
	/// Starts at 1, so the first click plays the second clip.
	/// </summary>
	private int IdxAnim = 1;
	private float tiempo;
	public AudioClip Hola;
	private int Toques;
	private Vector3 PosIni;
	public GameObject[] Paneles;
	bool Pulsado;

	public void OjosCerrados()
	{
				anim.CrossFade("Ojoscerrados",0.2F);
	}
	public void ReseteaTiempo()
	{
		tiempo = Time.time;
	}
	
	public void Corre()
	{
		anim.CrossFade("RUN",0f);
	}
	public void PonFeliz()
	{
		anim.CrossFade("WAIT02",0);
	}
	public void Salta()
	{
		anim.CrossFade("Salta",0);
	}
	public void Abreboca()
	{
		anim.CrossFade("Abreboca",0);
	}
	public void Sonrie()
	{
		anim.SetLayerWeight(1,1);
		anim.SetLayerWeight(0, 0);
					anim.CrossFade("Sonrie",0);
	}
	void Start () {
		PosIni = transform.position;
		
		anim = GetComponent<Animator>() ;
		
			currentState = anim.GetCurrentAnimatorStateInfo(0);
			previousState = currentState;
			Habla();
			if(transform.name != "chicacocina")
				anim.CrossFade("WIN00", 0);
		else
				anim.CrossFade("WAIT00",0);
		tiempo = Time.time;
		// First blink after 3 seconds, then every 10.
		InvokeRepeating("Parpadea", 3,10);
	}
	void Parpadea()
	{
		anim.CrossFade("Parpadea",0f);
		anim.CrossFade("parpadea_2",0f);
		}
	
	public void Habla()
	{
		StartCoroutine("IHabla");
	}
private IEnumerator IHabla()
	{
		
		anim.CrossFade("Mueveboca",0);
		// Moves the mouth three times, half a second apart.
		yield return new WaitForSeconds(0.5f);
	anim.CrossFade("Mueveboca",0);
		yield return new WaitForSeconds(0.5f);
anim.CrossFade("Mueveboca",0);
	}
	public void SiguientePose()
	{
		anim.SetBool("Next",true);
	}
	
	public void SiguienteAnimacion()
	{
		GetComponent<AudioSource>().PlayOneShot(Beep);
		anim.CrossFade(animations[IdxAnim].name,0);
		IdxAnim++;
		// Wraps after the last clip; with three clips the order is 1, 2, 0, 1.
		if(IdxAnim> animations.Length-1)
		{
			IdxAnim = 0;
		}
	}
	void Update() {
		if(Input.GetMouseButtonUp(0))
		Pulsado = false;
	
		if(Pulsado)
		tiempo = Time.time;
		// Pulls the object back toward its starting position each frame at a rate scaled by frame
		// time.
		transform.position = Vector3.Lerp(
			transform.position, PosIni, Time.deltaTime*1f 
			);
		// Returning here also skips the idle timer below, so an empty panel list disables the
		// timed speech.
		if(Paneles.Length == 0)
		return;
		
	// Reads panels 0 and 1, so this object needs at least two panels.
	if(transform.name == "chicamanga" && !Interface.TiendaVisible && !Paneles[0].activeSelf && !Paneles[1].activeSelf )
	{
	
		// We need to actually hit an object
	if(Input.GetMouseButtonDown (0))
	{
	Pulsado = true;
	Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
RaycastHit hit = new RaycastHit();

// Only hits within 20 units count.
if (Physics.Raycast(ray, out hit, 20))
	{
	Debug.Log(hit.transform.gameObject.name);
	Debug.DrawLine(ray.origin, hit.point);
	
		if(hit.transform.gameObject.name == "unitychan")
	{
		GameObject.Find("unitychan").GetComponent("FaceUpdate").SendMessage("Enfadada");
		}
	if(hit.transform.gameObject.name == "chicacompleta")
	{
	
	SiguienteAnimacion();
	
		}
}
	}
	}
		if(Time.time - tiempo > 20)
		{
			ReseteaTiempo();
			Debug.Log(anim.GetCurrentAnimatorStateInfo(0).IsName("WAIT00"));
			if(anim.GetCurrentAnimatorStateInfo(0).IsName("WAIT00"))
			anim.CrossFade("WAIT01", 0f);
		Habla();
		if(Application.loadedLevelName != "salabailechica")
				{
						if(GameObject.Find("Interface").GetComponent<Interface>().SuenioF  < 20)
						{
							GameObject.Find("Interface").GetComponent<DemoEasyTTS>().Habla2("suenio");
						}else
						if(GameObject.Find("Interface").GetComponent<Interface>().Comida <  20)
						{
							GameObject.Find("Interface").GetComponent<DemoEasyTTS>().Habla2("hambre");
						}else
							if(GameObject.Find("Interface").GetComponent<Interface>().Estado <  20)
							{
								GameObject.Find("Interface").GetComponent<DemoEasyTTS>().Habla2("carinio");
							}else
		
						{
								GameObject.Find("Interface").GetComponent<DemoEasyTTS>().Habla(0);
						}	
				
				}
		}
			
	}
}
