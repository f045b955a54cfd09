using UnityEngine;
using System.Collections;
using System.IO;
using UnityEngine.UI;
using System;

public class ScreenCapture : MonoBehaviour
{
	/// <summary>
	/// Static, so one request is shared by all instances and consumed in the next LateUpdate.
	/// </summary>
	public static bool takeHiResShot = false;
	public int resWidth=2550;
	public int resHeight=3300;
	private string pathToImage;
	public AudioClip Beep;
	public GameObject Botones; 

	public static string ScreenShotName()
	{
		// Second resolution: two shots in the same second share a name.
		return string.Format ("screen_{0}.png", DateTime.Now.ToString("yyyyMMdd_HHmmss"));
	}

	public void TakeHiResShot()
	{
		takeHiResShot = true;
	}

	void LateUpdate()
	{
		
		if (takeHiResShot)
		{
			//no mostrar GUI de fotos
			if (Botones) {
				// Hidden in the capture frame so the buttons stay out of the picture.
				Botones.SetActive (false);
			}
			//Reproducir sonido de captura
			GetComponent<AudioSource>().PlayOneShot(Beep);
			String nomArchivo = ScreenShotName();
			// Full path kept for opening later; the capture gets only the file name.
			pathToImage = Path.Combine(Application.persistentDataPath, nomArchivo);
			Debug.Log("Grabando...");
			//disparar captura
			Application.CaptureScreenshot(nomArchivo);
			Debug.Log("Grabada");
			//reactivar  GUI de fotos
			StartCoroutine (MuestraBotones ()); 
		}
	}

	IEnumerator MuestraBotones ()
	{
		// Cleared at once, since the coroutine runs to its first yield immediately, so each
		// request captures once.
		takeHiResShot = false;
		yield return new WaitForSeconds(2.1f);
		Debug.Log ("abriendo..."+pathToImage);
		Application.OpenURL(pathToImage);
		//reactivar  GUI de fotos
		if (Botones) {
			Botones.SetActive (true);
		}
		StopCoroutine (MuestraBotones ());
		yield break;
	} 

	// Use this for initialization
	void Start () {
		takeHiResShot = false;
	}

	// Update is called once per frame
	void Update () {

	}
}
