/*
 * Shows a webcam feed as this object's material texture. Start lists the devices, shows the switch
 * button only when there are two or more, and starts device 0. ConmutaCamara stops the feed and
 * steps CualCam from 0 to 1, mirroring the x scale, or from 1 back to 0, restoring scale and
 * rotation, then restarts on that device. Rota sets a 90-degree _TextureRotation matrix on the
 * material.
 */
using UnityEngine;
public class transparente : MonoBehaviour {
	WebCamTexture webcamTexture;
	WebCamDevice[] devices;
	public GameObject Fondo;
	public GameObject BtnCamara;
    int CualCam;
    public Quaternion baseRotation;
    Vector3 Escala;
    public void ConmutaCamara()
    {
        ApagaCamara();
        // Only indices 0 and 1 are used, so a third device is never selected.
        CualCam++;
        if(CualCam==1)
        {
            Vector3 temp = transform.localScale;
            temp.x = -temp.x;
            transform.localScale = temp;
        }
        if (CualCam == 2)
        {
            CualCam = 0;
            transform.localScale = Escala;
            transform.rotation = baseRotation;
        }
        EnciendeCam();
    }
    public void Rota()
	{
		Quaternion tQ = Quaternion.Euler (0, 0, 90);
		Matrix4x4 scaleMatrix = Matrix4x4.TRS (Vector3.zero, tQ, Vector3.one);
		GetComponent<Renderer>().material.SetMatrix ("_TextureRotation",scaleMatrix);
	}
    public void ApagaCamara()
    {
        if (webcamTexture.isPlaying)
        {
            Debug.Log("Camara apagada");
            webcamTexture.Stop();
        }
    }
    void EnciendeCam()
    {
        // With no devices nothing is started and the material texture is left unchanged.
        if (devices.Length > 0)
        {
            webcamTexture.deviceName = devices[CualCam].name;
            Debug.Log(devices[CualCam].name);
            if (!webcamTexture.isPlaying)
                webcamTexture.Play();

            Renderer r = GetComponent<Renderer>();
            r.material.mainTexture = webcamTexture;
        }
    }
	void Start(){
		webcamTexture = new WebCamTexture ();
		devices = WebCamTexture.devices;
        baseRotation = transform.rotation;
        Escala = transform.localScale;
        CualCam = 0;
        if(devices.Length>1) BtnCamara.SetActive(true);
        else BtnCamara.SetActive(false);
		if(devices.Length>0)EnciendeCam();
	}
	void Update () {
  	}
}
