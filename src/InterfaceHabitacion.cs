/*
 * Shows a sleep value that rises over time and saves it when leaving. Start shows Chica in the
 * Duerme state, enables Dragon only when the saved dragon value is 3, restores Suenio and applies
 * the Musica setting. Update raises duerme and displays it, and Escape leads to the same exit path
 * as the button.
 */
using UnityEngine;
using UnityEngine.UI;

public class InterfaceHabitacion : MonoBehaviour
{
    public AudioClip Beep;
    public GameObject PanelOscuro;
    public Text dormir;
    public GameObject Dragon;
    public Animator anim;
    public GameObject Chica;

    float duerme = 50;

    public void BotonSalir()
    {
        // The cast truncates, so 57.9 is saved and later restored as 57.
        PlayerPrefs.SetInt("Suenio", (int)duerme);
        PlayerPrefs.Save();
        soloBeep();
        PanelOscuro.SetActive(true);
        Application.LoadLevel(1);
    }

    public void soloBeep() //Reproduce un Beep-Beep
    {
            if (GetComponent<AudioSource>().enabled)
                GetComponent<AudioSource>().PlayOneShot(Beep);
    }

    // Use this for initialization
    void Start()
    {
        Chica.SetActive(true);
        anim.CrossFade("Duerme", 0);

        if (PlayerPrefs.GetInt("dragon") == 3)
            Dragon.SetActive(true);
        else
            Dragon.SetActive(false);


        if (PlayerPrefs.HasKey("Suenio"))
            duerme = PlayerPrefs.GetInt("Suenio");

        // Defaults to 1 so music stays unmuted when no setting was ever saved.
        int Musica=1;

        if (PlayerPrefs.HasKey("Musica"))
            Musica = PlayerPrefs.GetInt("Musica");

        if (Musica == 0)
            GameObject.Find("Musica").GetComponent<AudioSource>().mute = true;
        else
            GameObject.Find("Musica").GetComponent<AudioSource>().mute = false;
    }

    // Update is called once per frame
    void Update()
    {
        // From the default 50 it reaches the cap of 100 after 62.5 seconds.
        duerme += Time.deltaTime * 0.8f;
        if (duerme > 100)
            duerme = 100;
        dormir.text = Mathf.FloorToInt(duerme).ToString();

        if(Input.GetKeyUp(KeyCode.Escape))
            BotonSalir();

    }
}
