/*
 * Makes a food item that can be fed to a kitchen character. Its stock is saved in PlayerPrefs
 * under the object's name and starts at 1 on first run. While centred near x = 0 with stock left
 * it pulses in height. A released click that raycasts onto it either gives a not-hungry reaction
 * when interfacecocina.Comida is 100 or more, or sends AjustaComida, launches the item in two
 * flight phases and spends one unit. Past z = 10 it returns to its start position.
 */
using UnityEngine;
using UnityEngine.UI;

public class objetoinfla : MonoBehaviour {
    /// <summary>
    /// True while Infla is shrinking the height; false while it grows.
    /// </summary>
    bool InvEscala;
    Vector3 Origen;
    public Text Info;
    /// <summary>
    /// Flight phase: 0 at rest, 1 for a slow climb, 2 for a faster climb until reset.
    /// </summary>
    int Mueve;
    Vector3 Posini;
    public AudioClip Lanza;
    public AudioClip NoJambre;
    string Nombre;
    int Stock;
    // Use this for initialization
    void Start () {
        Origen = transform.localScale;
        Posini = transform.localPosition;
        Mueve = 0;
        Nombre = gameObject.name;
        // A first run seeds one unit and saves it; later runs read the saved count, which is
        // clamped below at 0.
        if (!PlayerPrefs.HasKey(Nombre))
        {
            Stock = 1;
            PlayerPrefs.SetInt(Nombre, 1);
        }
        else
        {
            Stock = PlayerPrefs.GetInt(Nombre);
        }
        if (Stock < 0) Stock = 0;
        Info.text = Stock.ToString();
    }

    public void beepNoHambre()
    {
        if (GetComponent<AudioSource>().enabled)
            GetComponent<AudioSource>().PlayOneShot(NoJambre);
    }

    // Update is called once per frame
    void Update () {
        // After five seconds, on every even whole second, stock is re-read each frame so counts
        // saved under the same key by other code show up.
        if((Mathf.FloorToInt(Time.timeSinceLevelLoad) % 2 == 0) && (Time.timeSinceLevelLoad > 5) && PlayerPrefs.HasKey(Nombre)) {
            Stock = PlayerPrefs.GetInt(Nombre);
            Info.text = Stock.ToString();
        }

        // Only an item with x strictly between -0.2 and 0.2 pulses and reacts to input; others
        // snap back to their original scale.
        if (transform.position.x > -0.2f && transform.position.x < 0.2)
        {
            if (Stock > 0) Infla();
            // A press while Comida is below 100 makes the character talk; feeding itself waits for
            // the release in Detecta.
            if (Input.GetMouseButtonDown(0))
            {
                print("Comida=sss=="+interfacecocina.Comida.ToString());
                if (interfacecocina.Comida < 100) GameObject.Find("chicacocina").GetComponent<IdleChanger>().SendMessage("Habla");
            }
            if(Input.GetMouseButtonUp(0)) Detecta();
        }
        else
        {
            transform.localScale = Origen;
        }

        if (Mueve == 1)
        {
            transform.Translate(new Vector3(0, 2f * Time.deltaTime, -5f * Time.deltaTime));
            // Beyond z = 2 the flight switches to the faster phase 2.
            if(transform.position.z > 2f)
            {
                Mueve = 2;
                GameObject.Find("chicacocina").GetComponent<IdleChanger>().SendMessage("Habla"); 
            }
                
        }
        if (Mueve == 2)
        {
            transform.Translate(new Vector3(0, 4f * Time.deltaTime, -15f * Time.deltaTime));
            // Past z = 10 the item is put back at its start local position and its label canvas is
            // shown again.
            if (transform.position.z > 10f)
            {
                transform.localPosition = Posini;
                Mueve = 0;
                GetComponentInChildren<Canvas>().enabled = true ;
            }
        }
    }
    void Detecta()
    {
        RaycastHit hit;
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

        bool isCollider = Physics.Raycast(ray, out hit, 50.0f);
        if (isCollider)
        {
            string oEscogido = hit.transform.gameObject.name;
            print(oEscogido);

            if (Stock > 0)
            {
                if (oEscogido == Nombre)
                {
                    // At 100 or more the character is treated as full, so no stock is spent.
                    if (interfacecocina.Comida >= 100)
                    {
                        GameObject.Find("Interface").GetComponent<interfacecocina>().SendMessage("MuestraComida", interfacecocina.Comida);
                        beepNoHambre();
                        GameObject.Find("chicacocina").GetComponent<IdleChanger>().SendMessage("Salta");

                    }
                    else
                    {
                        GameObject.Find("Interface").GetComponent<interfacecocina>().SendMessage("AjustaComida", Nombre);
                        print("Comida=pulsado sobre cosa=="+interfacecocina.Comida.ToString());
                        // Mueve = 1 starts the flight in Update; the label canvas stays hidden
                        // until the reset.
                        Mueve = 1;
                        GetComponent<AudioSource>().PlayOneShot(Lanza);
                        GetComponentInChildren<Canvas>().enabled = false;
                        GameObject.Find("chicacocina").GetComponent<IdleChanger>().Abreboca();
                        Inventario(1);

                    }
                }
            }
            

        }
    }

    void Inventario(int cantidad)
    {
        // The new count is written and saved right away, so it survives a reload.
        Stock -= cantidad;
        Info.text = Stock.ToString();
        PlayerPrefs.SetInt(Nombre, Stock);
        PlayerPrefs.Save();
 
    }
    void Infla()
    {
        Vector3 Escala = transform.localScale;
        // Height grows at 1.5 per second until 0.5 above Origen.y, then shrinks until 0.5 below; a
        // swing from +0.5 to -0.5 takes about 0.67 s.
        if (!InvEscala)
        {
            Escala.y += 1.5f * Time.deltaTime;
            if ((Escala.y - Origen.y) > 0.5f) InvEscala = true;
        }
        else
        {
            Escala.y -= 1.5f * Time.deltaTime;
            if ((Origen.y - Escala.y) > 0.5f) InvEscala = false;
        }
        transform.localScale = Escala;
    }
}
