/*
 * Shows a percentage on a button. SetInfo writes "value%" and enlarges the text, which Update
 * shrinks back and hides after 4 s, except during the first 2 s after load. The button vibrates
 * for 2 s when the value rises to exactly 30, and the ring appears below 20.
 */
using UnityEngine;

using UnityEngine.UI;

public class controlboton : MonoBehaviour {
	
	private Text InfoBtn;	
	private Button EsteBtn;
	private float TMuestra;
	
	private int InfoVal;
	public Image Aro;
		public AudioClip SonidoVibra;
	private Vector3 Tamtexto;
	
	
	private float Vibrando=0;
	public void SetInfo(int info)
	{
		
		// The clamp applies to the previous value only. The new info is stored and shown as given.
		if (InfoVal>100) InfoVal=100;
		if (InfoVal<0) InfoVal=0;
		
		// Vibration fires only on a rise to exactly 30, for example 20 to 30 but not 60 to 30.
		if (info==30)
		{  if (info>InfoVal)
			{
				if (Aro.enabled)
					GetComponent<AudioSource>().PlayOneShot(SonidoVibra); //SuenaUnaVez
				Aro.enabled=false;
				GetComponent<botonvibra>().enabled=true;
				Vibrando=Time.time;
			}
		}
			
		InfoVal=info;
		
		
		TMuestra=Time.time;
		InfoBtn.enabled=true;
		InfoBtn.transform.localScale=new Vector3(1.3f,1.1f,1.0f);
		
		InfoBtn.text=InfoVal.ToString()+"%";
		
	}
	
	
	
	void Start () 
	{
		EsteBtn=GetComponent<Button>();
		InfoBtn=EsteBtn.GetComponentInChildren<Text>();
		
		
		
		Aro.enabled=false;
		InfoVal=60;
		SetInfo(InfoVal);
		
		Tamtexto=InfoBtn.transform.localScale;
		
		
		
	}
	
	
	/// <summary>
	/// Re-showing the same value restarts the 4 s display.
	/// </summary>
	public void BotonPulsado() //si se pulsa sobre el botón, resetea la muestra de info
	{
		SetInfo(InfoVal);	
	}
	
	void Update () 
	{
		if (InfoBtn.enabled)
		{
			if (InfoBtn.transform.localScale.x>1.0f)
			{	InfoBtn.transform.localScale=Vector3.Lerp(InfoBtn.transform.localScale,new Vector3(1,1,1),5.0f*Time.deltaTime);
				
				
			}	
		}
		
		if (TMuestra>0)
			if (Time.timeSinceLevelLoad>2)
				if ((Time.time-TMuestra>4))
		{
			TMuestra=-1;
			InfoBtn.enabled=false;
		}
		
		if (Vibrando>0)
		{ if (Time.time-Vibrando >2)
			{
				Vibrando=0;
				GetComponent<botonvibra>().enabled=false;
			}
			
		}
		
		if (!Aro.enabled)
			if (InfoVal<20)
				Aro.enabled=true;
		
	}
}
