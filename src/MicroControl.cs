/*
 * Plays the microphone straight back through this object's audio source for a short timed session.
 * Graba does nothing while a session runs. Otherwise it saves the background music's mute state,
 * mutes both sources, stamps Tiempo, starts recording and schedules the record image and camera
 * reset. Update measures every later step from Tiempo. At 3 seconds volume returns to 1. After 4
 * seconds Hablando runs once. After 7 seconds playback and recording stop and the muting is
 * restored.
 */
using UnityEngine;
using System.Collections;

public class MicroControl : MonoBehaviour {

    bool Grabando;
    /// <summary>
    /// Static, so all instances share it; 0 means no session, and Update skips its timing checks
    /// while it stays at 0.
    /// </summary>
    public static float Tiempo=0;

    AudioSource aud;

    public GameObject GrabandoImg;
    bool bHablando;
    bool Musica;

    public void Graba()
    {
        if (!Grabando)
        {
            // Kept so the session end restores the user's own mute choice instead of unmuting the
            // music outright.
            Musica = GameObject.Find("MusicaFondo").GetComponent<AudioSource>().mute;

            Invoke("MuestraImagenGraba", 0.2f);
            Invoke("OcultaImagenGraba", 4);
            Invoke("ZoomNormal", 8);
            GameObject.Find("MusicaFondo").GetComponent<AudioSource>().mute = true;
            GameObject.Find("Interface").GetComponent<AudioSource>().mute = true;

            Tiempo = Time.time;

            // Looping 5-second buffer on the default microphone (null), played straight back through aud.
            aud.clip = Microphone.Start(null, true, 5, AudioSettings.outputSampleRate);
            aud.Play();
            Grabando = true;

            GameObject.Find("unitychan").GetComponent<IdleChanger>().Habla();
            // Playback starts quiet to limit feedback and is raised to full volume by Update after
            // 3 seconds.
            GetComponent<AudioSource>().volume = 0.05f;
         }
    }

    void ZoomNormal()
    {
        GameObject.Find("Interface").GetComponent<Interface>().CamaraNormal();
    }

    public void MuestraImagenGraba()
    {
        GrabandoImg.SetActive(true);
    }

    public void OcultaImagenGraba()
    {
        GrabandoImg.SetActive(false);
    }

    // Use this for initialization
    void Start () {
        foreach (string device in Microphone.devices)
        {
            Debug.Log("Name: " + device);
        }

        aud = GetComponent<AudioSource>();
        GrabandoImg.SetActive(false);
	}

    public void Hablando()
    {
        GameObject.Find("unitychan").GetComponent("IdleChanger").SendMessage("Habla");
    }

    /// <summary>
    /// Sends Siguiente to FaceUpdate, then Reposo 0.15 seconds later, for one mouth movement.
    /// </summary>
    IEnumerator PoseHabla()
    {
        //Mueve boca de nuevo
        GameObject.Find("unitychan").GetComponent("FaceUpdate").SendMessage("Siguiente");
        yield return new WaitForSeconds(0.15f);
        GameObject.Find("unitychan").GetComponent("FaceUpdate").SendMessage("Reposo");

    }

    // Update is called once per frame
    void Update () {
        float elapsed = Time.time - Tiempo;

	    // bHablando limits this to once per session, since the condition stays true from 4 seconds
	    // until the 7-second stop.
	    if (Microphone.IsRecording(null) && elapsed > 4.0f && Tiempo > 0 && !bHablando)
        {
            Hablando();
            bHablando = true;
        }

        if (Tiempo > 0)
        {
            if (elapsed > 3)
            {
                GetComponent<AudioSource>().volume = 1;
            }

            if (elapsed>7)
            {
                aud.Stop();
                Microphone.End(null);
                Grabando = false;
                // Resetting Tiempo ends the timing checks until the next Graba.
                Tiempo = 0;
                bHablando = false;
                GameObject.Find("MusicaFondo").GetComponent<AudioSource>().mute = Musica;
                GameObject.Find("Interface").GetComponent<AudioSource>().mute = false;
            }
        }

    }
}
