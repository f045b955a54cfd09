using System.Collections.Generic;
using UnityEngine; 
using System.Collections;




public class decodificavoz : MonoBehaviour {

	//palabras del reconocedor de voz para entender algo
	public static bool BotonPulsa = false;
	
	private bool MicroAct;
	
	public GameObject GrabandoImg;
	
	private float TMicro;
	
	private SpeechRecognizerManager _speechManager;

	
	/// <summary>
	/// Both stop and cancel are called so the recognizer ends without sending a result.
	/// </summary>
	public void BotonStopMicro()
	{
		_speechManager.StopListening();
		GrabandoImg.SetActive(false);
		TMicro=0;
		_speechManager.CancelListening();
		MicroAct=false;
	}

	
	
	IEnumerator MicroRet() {
		yield return new WaitForSeconds (0.15f);
		_speechManager.StartListening(1, null);
		GrabandoImg.SetActive(true);
		TMicro=Time.time;
		StopCoroutine(MicroRet());
	}
	
	/// <summary>
	/// The listening call is repeated after 0.15 seconds by MicroRet, and TMicro starts the 5
	/// second timeout in Update.
	/// </summary>
	public void BotonMicro()
	{
		_speechManager.CancelListening();
		_speechManager.StartListening(1, null);

		StartCoroutine(MicroRet());
		TMicro=Time.time;
		MicroAct=true;
	}
	
	

	
	public void ACorrer()
	{
		GetComponent<DemoEasyTTS>().Habla("adios");
	}
	
	
	public void AnimaHabla()
	{
		GameObject.Find("unitychan").GetComponent<IdleChanger>().Habla();
	}
	
	
		// Use this for initialization
	void Start () {
		// The recognizer is given this object's name, so the OnSpeech callbacks need it to stay
		// unchanged.
		_speechManager = new SpeechRecognizerManager(this.gameObject.name);
		Debug.Log("Nombre del objto: "+this.gameObject.name);
		if (GrabandoImg) GrabandoImg.SetActive(false);
		TMicro=0;
	}
	
	
	void OnDestroy()
	{
		MicroAct=false;
		
		
		if (GrabandoImg) GrabandoImg.SetActive(false);
		
		
		
		// The native recognizer is released only if Start created it.
		if (_speechManager!=null) _speechManager.Release();
		Debug.Log("destruido");
	}
	
	

	////////////////////META FUNCION PARA PROCESAR FRASE RECIBIDA
	
	private void ProcesaFraseRecibida(string res)
	{

		res=res.ToLower();
		
		// An empty translation means no known phrase matched, so the text is spoken back as is.
		string frase_usada=GetComponent<DemoEasyTTS>().TraduceHabla(res);
		if ((frase_usada==null)||(frase_usada==string.Empty))
		{	
			GetComponent<DemoEasyTTS>().Decir(res);
			return;
		}
		




			// A phrase containing "jugar" opens the game menu and sets the static BotonPulsa flag.
			if (frase_usada.Contains("jugar"))
			{
				GetComponent<DemoEasyTTS>().Habla("vamosjugar");
				GetComponent<DemoEasyTTS>().Habla("eligejuego");
				GameObject.Find("Interface").GetComponent<Interface>().PulsaJuegos();
				BotonPulsa=true;
						return;
			}

		
	}
	
	

		
	#region Native event handlers
	//eventos de reconocimiento de voz,  mira en OnSpeechResults para obtener los resultados que se han obtenido
	private void OnSpeechEvent(string e)
	{
		// Native events come as numeric strings; a non-numeric string makes int.Parse throw.
		int i = int.Parse(e);
		switch (i)
		{
		case -1:
			Debug.Log("Ready for speech");
			break;
		case -2: //se invoca al iniciar el habla
			Debug.Log("User started speaking");
			break;
		case -3: //se invoca al terminar habla
			Debug.Log("User stopped speaking");
			break;
		}
	}
	
	private void OnSpeechResults(string results)
	{
		MicroAct=false;
		// Alternatives come separated by "/::/" and are joined back into one string with line
		// breaks for matching.
		string[] result = results.Split(new[] { "/::/" }, System.StringSplitOptions.None);
		
		Debug.Log("Speech results:   " + string.Join("\n ", result));
		
		TMicro=0;
		GrabandoImg.SetActive(false);
		
		ProcesaFraseRecibida(string.Join("\n ",result));
		
	}
	
	private void OnSpeechError(string error)
	{
		switch (int.Parse(error))
		{
		case -1:
			Debug.Log("Speech recognizer is not initialized.");
			break;
		case 1:
			Debug.Log("A network timeout occured. Make sure the device has internet access.");
			break;
		case 2:
			Debug.Log("A network error occured. Make sure the device has internet access.");
			break;
		case 3:
			 Debug.Log("Error during recording the audio.");
			break;
		case 4:
			Debug.Log("Server sends error status.");
			break;
		case 5:
			Debug.Log("Error on the client side.");
			break;
		case 6:
			Debug.Log("No speech input.");
			break;
		case 7:
			Debug.Log("No recognition result matched.");
			break;
		case 8:
			Debug.Log("Speech recognizer service is busy.");
			break;
		case 9:
			Debug.Log("Insufficient permissions. Do the RECORD_AUDIO and INTERNET permissions have been added to the manifest?");
			break;
		}
	}


#endregion
	
	
	// Update is called once per frame
	void Update () {
		
		
		//si estamos grabando durante más tiempo que el tiempo indicado, paramos el reconocimiento de voz
		if  (TMicro>0) //hemos pulsado para grabar? contamos el tiempo de escucha
			if (Time.time-TMicro>5) //tiempo de grabación
		{
			TMicro=0; //paramos tiempo
			_speechManager.StopListening();
			_speechManager.CancelListening();
			MicroAct=false;
				GrabandoImg.SetActive(false);
				
			}
		
		
	}
}
