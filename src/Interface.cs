using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Interface : MonoBehaviour
{
    public ParticleSystem Corazones;    //Define sistema de particulas para los corazones
    public GameObject Loading;      //Reloje de loading cuando se carga el nivel
    public GameObject[] PaisajesObj;    //Array con los objetos de los paisajes
    public GameObject CanvasBotones;    //Canvas con los botones de la interface
    public GameObject panelPelos;
    public GameObject PanelOscuro;
    public Material Ropa;       //Material de la ropa / pijama
    public GameObject[] Objetos;    //Array con objetos de Ropa /Pijama de la Xica
    bool BotonPeloPulsado;          //El flag para indicar si se ha pulsado el boton de Pelo
    bool BotonOjosPulsado;          //El flag para indicar si se ha pulsado el boton de Ojos
    bool BotonRopaPulsado;          //El flag para indicar si se ha pulsado el boton de Ropa
    bool BotonFondoPulsado;         //El flag para indicar si se ha pulsado el boton de Fondo
    Vector3 PeloPos;            //La posicion de la camara cuando pulsamos el boton de pelo para retornar
    Vector3 OjosPos;            //La posicion de la camara cuando pulsamos el boton de ojos para retornar
    Vector3 RopaPos;            //La posicion de la camara cuando pulsamos el boton de ropa para retornar
    Vector3 FondoPos;               //La posicion de la camara cuando pulsamos el boton de paisaje para retornar
    public AudioClip Beep;      //El sonido de Beep que se oye cuando se pulsa un boton
    public AudioClip Adios;     //El sonido de adios que se oye antes de salir
    public AudioClip Relax;     //El sonido de Relax
    public Material Pelo;       //El material de pelo para cambiar el color
    public Texture[] ColorPelo; //El array de texturas con los colores para el pelo
    public Material OjoIzq;     //El material de los ojos para cambiar color
    public Texture[] ColorIzq;  //El array de texturas de los ojos

    int PeloIdx;            //El indice de color del pelo
    int OjosIdx;            //El indice para el ojo
    int RopaIdx;            //El indice para la ropa
    Vector3 PosCam;         //La posicion inicial de la camara
    int FondoIdx;           //El indice del paisaje cuando lo cambias

    bool isDragging;

    public GameObject[] Gafas;      //El puntero del array de las gafas para poner y quitar
    public GameObject[] Sombreros;  //El puntero del array de los sombreros... igual que las gafas
    public GameObject[] Pelucas;    //El array de las pelucas... luego las mostramos cuando sea necesario

    int ContadorPubli;  //Para contar los tiempos de publicidad
    int TipoPeloCorto;  //Para el pelo corto el modelo no es igual que si no tiene pelo, y alguna melena, y sombreros


    public GameObject Orejas;       //Las orejas para combinarlas con el flequillo y el casco... de momento ojo con pantallas del cuerpo

    public GameObject Mascara;      //La mascara de gato
    public GameObject MascaraBio;       //La mascara ecologica

    public GameObject totoro;
    public GameObject dragon;
    public GameObject gatito;
    public static int Suenio;
    public int Estado;
    public int Comida;
    float ComidaF;          //El float con la comida
    public float SuenioF;       //El float con el sueño
    public float EstadoFlo;     //El float para almacenar el estado
    bool BotonesOk;         //Una variable privada para saber si se han actualizado los botones
    public GameObject BotonAds;
    int Corriendo;          //Una variable para saber si la chica esta corriendo

    public Text tPuntos;
    public Text Nombre;

    public Material Piel;
    public Color[] ColorPiel;       //Esto parece raro que sea una array, pero en este caso sirve para el color y los tatoos
    public Material Rostro;
    public Material Cejas;
    public Texture[] TexturasPiel;
    public Texture[] TexturasRostro;
    public Texture[] TexturasCejas;
    bool Zoom;
    public GameObject TiendaVis;        //El panel de la tienda... al final se pone un panel, pero lo dejo en objeto, porque es un array
    public GameObject JuegosVis;
    public static bool TiendaVisible = false;       //Este vemos si la tienda es visible o no
    bool panelvis; //Y el flag de aqui
    public GameObject PanelColores;     //El panel que SOLO muestra los colores del pelo, nada más
    float TActuando;        //Una variable para que no se alcen los botones con el actualizarBotones

    public GameObject Xica; //El objeto que caminará al iniciarse

    bool TocaCuerpo;        //Bandera para saber si se acaricia o no
    bool Pulsado;

    [SerializeField]
    int PielEstilo = 2;

    public void CambiaPiel(int color)
    {
        PielEstilo = color;
        Piel.color = ColorPiel[color];
        PlayerPrefs.SetInt("ColorPiel", color);
        // Texture 1 is used only when tatoo equals 3, otherwise texture 0; ColocaObjetos repeats
        // the same rule.
        if (PlayerPrefs.GetInt("tatoo") == 3)
        {
            Piel.mainTexture = TexturasPiel[1];
        }
        else
        {
            Piel.mainTexture = TexturasPiel[0];
        }
    }


    Vector2 startTouch = Vector2.zero;
    Vector2 scrollPosition = Vector2.zero;

    /// <summary>
    /// Missing keys fall back to 60 mood, 61 sleep and 63 food. The float copies are reset too, so
    /// any progress not yet truncated into the ints is lost on reload.
    /// </summary>
    void CargaEstados()
    {
        if (PlayerPrefs.HasKey("Estado"))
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

        if (PlayerPrefs.HasKey("Comida"))
        {
            Comida = PlayerPrefs.GetInt("Comida");
        }
        else Comida = 63;
        ComidaF = Comida;

        SuenioF = Suenio;
        int puntos = PlayerPrefs.GetInt("puntos");
        tPuntos.text = puntos.ToString();
    }

    public void ActualizaBotones()
    {
        // Other objects may carry this component; only the one named "Interface" drives the
        // buttons.
        if (name != "Interface") { return; }      //Si no es la interface ni la molestes

        if (GameObject.Find("BtnEstado"))
        {
            GameObject.Find("BtnEstado").GetComponent<controlboton>().SendMessage("SetInfo", Estado, SendMessageOptions.DontRequireReceiver);
        }
        if (GameObject.Find("BtnComida"))
        {
            GameObject.Find("BtnComida").GetComponent<controlboton>().SendMessage("SetInfo", Comida, SendMessageOptions.DontRequireReceiver);
        }
        if (GameObject.Find("BtnSuenyo"))
        {
            GameObject.Find("BtnSuenyo").GetComponent<controlboton>().SendMessage("SetInfo", Suenio, SendMessageOptions.DontRequireReceiver);
        }
    }

    void ActualizaEstados()
    {
        // The tick runs about every 20 s, so sleep drops 0.2 and food 0.22 per tick. Example: from
        // the default 61, sleep reaches 0 after about 305 ticks.
        SuenioF -= 0.2f;        //Puedes estar despierta 5 minutos sin parar
        ComidaF -= 0.22f;       //3 minutos sin comer

        if (!TocaCuerpo)            //Si no tocas la pierde TODA en 200 segundos
        {
            // Mood drops 0.5 per tick while not being petted; from 60 it hits 0 after 120 ticks.
            EstadoFlo -= 0.5f;
        }
        Debug.Log("Suenio: " + SuenioF);
        if (SuenioF < 0) { SuenioF = 0; }
        if (ComidaF < 0) { ComidaF = 0; }
        if (EstadoFlo < 0) { EstadoFlo = 0; }

        // The casts truncate, so an int value changes only once the float crosses a whole number.
        Comida = (int)ComidaF;
        Suenio = (int)SuenioF;
        Estado = (int)EstadoFlo;

        if (GameObject.Find("BtnSuenyo")) //Solo si tenemos esos botones
        {
            // Buttons are refreshed only on multiples of 5 to limit lookups; this assumes
            // BtnComida and BtnEstado exist whenever BtnSuenyo does, since only that one is
            // checked.
            if (Comida % 5 == 0) { GameObject.Find("BtnComida").GetComponent<controlboton>().SendMessage("SetInfo", Comida); }
            if (Suenio % 5 == 0) { GameObject.Find("BtnSuenyo").GetComponent<controlboton>().SendMessage("SetInfo", Suenio); }
            if (Estado % 5 == 0) { GameObject.Find("BtnEstado").GetComponent<controlboton>().SendMessage("SetInfo", Estado); }
        }

        // Below 20 the angry animation is requested on every tick, not just once.
        if (EstadoFlo < 20)
        {
            GameObject.Find("unitychan").GetComponent("IdleChanger").SendMessage("Enfadada");
        }
        int puntos = PlayerPrefs.GetInt("puntos");
        tPuntos.text = puntos.ToString();

        if (TocaCuerpo)         //Si toca que se actualice tambien el texto de los botones
        {
            ActualizaBotones();
        }

    }

    // Use this for initialization
    void Start()
    {
        int idpiel = 0;
        if (PlayerPrefs.HasKey("ColorPiel"))
        {
            idpiel = PlayerPrefs.GetInt("ColorPiel");
        }
        // ColorPiel must have more entries than any saved index; with no key saved the value is 0
        // even though the field starts at 2.
        CambiaPiel(idpiel);

        // A missing "Nombre" key gives an empty string, which is then spoken in DiHolaInicial.
        Nombre.text = PlayerPrefs.GetString("Nombre");
        Corriendo = 0;                  //Al iniciar nos entramos a correr

        if (PlayerPrefs.GetInt("MuestraPubli") == 0) BotonAds.SetActive(false);     //Si no esta mostrando publi que oculte los bottones
        else BotonAds.SetActive(true);      //Si no que muestre los botones

        CargaEstados();         //Carga estados, formale el mismo mensaje aqui pero mejor
        PosCam = Camera.main.transform.position;                        //La posicion de la camara inicial

        if (PlayerPrefs.HasKey("Pelo"))                 //Si existe pelo en el PlayerPrefs lo cargamos
        {
            PeloIdx = PlayerPrefs.GetInt("Pelo");
        }
        if (PlayerPrefs.HasKey("Ojos"))                 //Si existe ojos en el PlayerPrefs lo cargamos
        {
            OjosIdx = PlayerPrefs.GetInt("Ojos");
        }

        for (int i = 0; i < Pelucas.Length; i++)
        {
            Pelucas[i].SetActive(false);                    //Ocultamos todas las pelucas que hay
        }

        if (PlayerPrefs.HasKey("TipoPeloCorto"))
        {
            TipoPeloCorto = PlayerPrefs.GetInt("TipoPeloCorto");    //Cargamos el tipo de pelo corto para el cabezon
        }
        else
            TipoPeloCorto = 0;
        // Index 4 means "no wig": every wig stays hidden. Values 0 to 3 pick Pelucas[0..3], so
        // Pelucas needs at least 4 entries. A saved value above 4 would index past the array.
        if (TipoPeloCorto < 4)
        {
            Pelucas[TipoPeloCorto].SetActive(true);         //y mostramos la que nos interese en funcion del guardado
        }

        if (PlayerPrefs.HasKey("Fondo"))                    //Si existe el paisaje cargamos cual estaba antes
        {
            FondoIdx = PlayerPrefs.GetInt("Fondo");
        }
        // The saved indices are used without bounds checks; a stored value beyond ColorPelo or
        // ColorIzq throws here.
        Pelo.SetTexture("_MainTex", ColorPelo[PeloIdx]);    //El pelo del color que tocaba
        OjoIzq.SetTexture("_MainTex", ColorIzq[OjosIdx]);       //Los ojos como estabamos;

        AjustaPaisaje();    //Y el paisaje lo ajustamos en el mismo sitio
        // The banner is asked for 2 s after the scene starts.
        Invoke("MuestraBanner", 2);

        ColocaObjetos();              //Y ponemos los objetos que no falten amigos

        // Delayed by 0.7 s so the speech components are ready.
        Invoke("DiHolaInicial", 0.7f);


    }

    void DiHolaInicial()     //Es que no funciona la primera vez!
    {
        GameObject.Find("microgameobject").GetComponent<MicroControl>().Hablando();
        // The full introduction is spoken only once per install; after that only the greeting is
        // used.
        if (PlayerPrefs.GetInt("YaDicho") == 0)
        {
            GetComponent<DemoEasyTTS>().Habla2("hola");
            GetComponent<DemoEasyTTS>().Habla2("micro");
            GetComponent<DemoEasyTTS>().Habla2("nombre");     //Soy Micro y me llamo...
            GetComponent<DemoEasyTTS>().Decir(Nombre.text);
            PlayerPrefs.SetInt("YaDicho", 1);
        }
        else
        {
            GetComponent<DemoEasyTTS>().Habla2("holadenuevo");     //Que bueno que estas denuevo por aqui!
        }

    }





    public void MuestraBanner()
    {
        if (GameObject.Find("publicidadadmob"))
        {
            GameObject.Find("publicidadadmob").GetComponent("Menu").SendMessage("MuestraBanner");  //Muestra el banner de publicidad, creo que ya estaba
        }
    }

    public void AjustaMelena()            //Funcion para pasar por las distintas melenas
    {
        for (int i = 0; i < Pelucas.Length; i++)
        {
            Pelucas[i].SetActive(false);                    //Al pulsar un boton de estos primero ocultamos todos los estilos
        }
        TipoPeloCorto++;
        // Cycles 0,1,2,3,4,0...; the Btn methods set a value and then call this, so the shown wig
        // is the one after the value they set. Example: BtnPeloLargo sets 1 and then shows
        // Pelucas[2], and BtnPeloFlequillo sets 3 and ends on 4, which hides all.
        if (TipoPeloCorto > 4) TipoPeloCorto = 0;
        if (TipoPeloCorto < 4)
        {
            Pelucas[TipoPeloCorto].SetActive(true);         //y mostramos la que nos interese en funcion del guardado
        }

    }

    public void RateApp()
    {
        Application.OpenURL("market://details?id=com.syradex.xicamanga");
    }


    void GestionaPubli()        //Para que el banner sea difererente los distintos clics
    {
    }
    void AsignaObjetos()            //Un poco anacrónica, la RopaInicial hace lo mismo, pero bueno, funciona, lo dejo, pero poniendo todos los bits
    {
        // A clear bit shows the item and a set bit hides it, bits 0..4 for Objetos[0..4]. Example:
        // RopaIdx 5 (bits 1 and 4) hides Objetos[0] and [2] and shows the rest.
        if ((RopaIdx & 1) == 0)
        {

            Objetos[0].SetActive(true);         //Si los bits que necesitamos estan habilitados se muestran
        }
        else { Objetos[0].SetActive(false); }

        if ((RopaIdx & 2) == 0)
        {
            Objetos[1].SetActive(true);
        }
        else { Objetos[1].SetActive(false); }

        if ((RopaIdx & 4) == 0)
        {
            Objetos[2].SetActive(true);
        }
        else { Objetos[2].SetActive(false); }

        if ((RopaIdx & 8) == 0)
        {
            Objetos[3].SetActive(true);
        }
        else { Objetos[3].SetActive(false); }

        if ((RopaIdx & 16) == 0)
        {
            Objetos[4].SetActive(true);
        }
        else { Objetos[4].SetActive(false); }


    }

    void GuardaDatos()
    {
        PlayerPrefs.SetInt("Pelo", PeloIdx);        //El color del pelo
        PlayerPrefs.SetInt("Ojos", OjosIdx);        //El color de los ojos
        PlayerPrefs.SetInt("Ropa", RopaIdx);        //La ropa, jajsj
        PlayerPrefs.SetInt("Fondo", FondoIdx);      //El paisaje de fondo
        PlayerPrefs.SetInt("TipoPeloCorto", TipoPeloCorto);     //El tipo de corte de pelo

        PlayerPrefs.SetInt("Estado", Estado);       //El estado
        PlayerPrefs.SetInt("Suenio", Suenio);       //El sueño
        PlayerPrefs.SetInt("Comida", Comida);       //La comida

        PlayerPrefs.Save();
    }

    void RopaInicial()        //La ropa y el sombrero tiene que estar los primeros
    {
        for (int i = 0; i < Objetos.Length; i++)        //Ocultamos todos los objetos
        {
            Objetos[i].SetActive(false);
        }
        // Needs at least 3 entries in Objetos; the outfits below index up to 16, so the full set
        // needs 17.
        for (int i = 0; i < 3; i++)                 //En ropa inicial mostramos la ropa y el sombrero 
        {
            Objetos[i].SetActive(true);
        }
    }

    public void ColocaObjetos()     //Coloca los objetos
    {
        RopaInicial();      //Colocamos la ropa y el sombrero

        if (PlayerPrefs.GetInt("Gafas") > 0)        //Si el objeto esta habilitado se coloca y las gafas
        {
            int idx = PlayerPrefs.GetInt("GafaActual");
            for (int i = 0; i < Gafas.Length; i++)
            {
                Gafas[i].SetActive(false);
            }
            // Saved value 1..3 maps to Gafas[0..2]; 0 or out of range leaves every pair of glasses
            // hidden.
            if (idx > 0 && idx < 4)
                Gafas[idx - 1].SetActive(true);
        }

        if (PlayerPrefs.GetInt("Sombreros") > 0)        //... y los sombreros se ponen directamente... hay m'as de unos
        {
            int idx = PlayerPrefs.GetInt("SombreroActual");
            for (int i = 0; i < Sombreros.Length; i++)
            {
                Sombreros[i].SetActive(false);
            }
            // Saved value 1..4 maps to Sombreros[0..3].
            if (idx > 0 && idx < 5)
                Sombreros[idx - 1].SetActive(true);

        }

        if (PlayerPrefs.GetInt("Mascara") > 0)        //Habilito la mascara, la he dejado aparte
        {
            // The value 3 means "equipped"; other positive values leave the item hidden.
            if (PlayerPrefs.GetInt("Mascara") == 3)
            {
                Mascara.SetActive(true);
            }
            else Mascara.SetActive(false);
        }
        else Mascara.SetActive(false);

        if (PlayerPrefs.GetInt("MascaraBio") > 0)        //Habilito la mascara, la he dejado aparte
        {
            if (PlayerPrefs.GetInt("MascaraBio") == 3)
            {
                MascaraBio.SetActive(true);
            }
            else MascaraBio.SetActive(false);
        }
        else MascaraBio.SetActive(false);

        //Esta apañao
        if ((PlayerPrefs.GetInt("Swimsuit") > 0) && (PlayerPrefs.GetInt("Swimsuit") == 3))   //Si esta activado
        {
            for (int i = 0; i < Objetos.Length; i++)        //Ocultamos todos los objetos
            {
                Objetos[i].SetActive(false);
            }
            Objetos[14].SetActive(true);
        }
        if ((PlayerPrefs.GetInt("Nightgown") > 0) && (PlayerPrefs.GetInt("Nightgown") == 3))   //Si esta activado
        {
            for (int i = 0; i < Objetos.Length; i++)        //Ocultamos todos los objetos
            {
                Objetos[i].SetActive(false);
            }
            Objetos[3].SetActive(true);
            Objetos[4].SetActive(true);
        }
        if ((PlayerPrefs.GetInt("Jeans") > 0) && (PlayerPrefs.GetInt("Jeans") == 3))   //Si esta activado
        {
            for (int i = 0; i < Objetos.Length; i++)        //Ocultamos todos los objetos
            {
                Objetos[i].SetActive(false);
            }
            Objetos[12].SetActive(true);
            Objetos[11].SetActive(true);
            Objetos[7].SetActive(true);
        }
        if ((PlayerPrefs.GetInt("Motorcyclesuit") > 0) && (PlayerPrefs.GetInt("Motorcyclesuit") == 3))   //Si esta activado
        {
            for (int i = 0; i < Objetos.Length; i++)        //Ocultamos todos los objetos
            {
                Objetos[i].SetActive(false);
            }
            Objetos[8].SetActive(true);
            Objetos[11].SetActive(true);
            Objetos[9].SetActive(true);
        }

        if ((PlayerPrefs.GetInt("Sujeblanco") > 0) && (PlayerPrefs.GetInt("Sujeblanco") == 3))   //Si esta activado
        {
            for (int i = 0; i < Objetos.Length; i++)        //Ocultamos todos los objetos
            {
                Objetos[i].SetActive(false);
            }
            Objetos[5].SetActive(true);
            Objetos[16].SetActive(true);
        }

        if ((PlayerPrefs.GetInt("Sujenegro") > 0) && (PlayerPrefs.GetInt("Sujenegro") == 3))   //Si esta activado
        {
            for (int i = 0; i < Objetos.Length; i++)        //Ocultamos todos los objetos
            {
                Objetos[i].SetActive(false);
            }
            Objetos[6].SetActive(true);
            Objetos[4].SetActive(true);
        }

        if (PlayerPrefs.GetInt("dragon") > 0)        //Habilito la mascara, la he dejado aparte
        {
            if (PlayerPrefs.GetInt("dragon") == 3)
            {
                dragon.SetActive(true);
            }
            else dragon.SetActive(false);
        }
        else dragon.SetActive(false);

        if (PlayerPrefs.GetInt("gatito") > 0)        //Habilito la mascara, la he dejado aparte
        {
            if (PlayerPrefs.GetInt("gatito") == 3)
            {
                gatito.SetActive(true);
            }
            else gatito.SetActive(false);
        }
        else gatito.SetActive(false);


        if (PlayerPrefs.GetInt("tatoo") == 3)
        {
            Piel.mainTexture = TexturasPiel[1];
        }
        else
        {
            Piel.mainTexture = TexturasPiel[0];
        }

    }

    public void SuenaBeep()
    {
        GetComponent<AudioSource>().PlayOneShot(Beep);      //Solo oimos el beep
    }

    public void CargaNivel()
    {
        if (GameObject.Find("publicidadadmob"))
        {
            GameObject.Find("publicidadadmob").GetComponent("Menu").SendMessage("OcultaTodos");     //Ocultamos todos los banners
        }

        // Save between the hide and the full-screen ad so the state is written before the scene
        // changes.
        GuardaDatos();

        if (GameObject.Find("publicidadadmob"))
        {
            GameObject.Find("publicidadadmob").GetComponent("Menu").SendMessage("MuestraCompleto");     //Mostramos banner preciosa
        }
        LoadNivel("Locomotion");        //Cargamos el nivel
    }
    public void CargaNivelMemory()
    {
        GuardaDatos();
        if (GameObject.Find("publicidadadmob"))
        {
            GameObject.Find("publicidadadmob").GetComponent("Menu").SendMessage("OcultaTodos");     //Ocultamos todos los banners
            GameObject.Find("publicidadadmob").GetComponent("Menu").SendMessage("MuestraCompleto"); //Mostramos banner preciosa
        }
        LoadNivel("juegoparejas");        //Cargamos el nivel
    }

    public void CargaNivelMusical()
    {
        GuardaDatos();
        LoadNivel("musical");
    }

    public void CargaNivelDuerme()
    {
        if (GameObject.Find("publicidadadmob"))
        {
            GameObject.Find("publicidadadmob").GetComponent("Menu").SendMessage("OcultaTodos");     //Ocultamos todos los banners
        }
        GuardaDatos();
        if (GameObject.Find("publicidadadmob"))
        {
            GameObject.Find("publicidadadmob").GetComponent("Menu").SendMessage("MuestraCompleto"); //Mostramos banner preciosa
        }
        LoadNivel("habitacion");        //Cargamos el nivel
    }
    public void CargaNivelCome()
    {
        if (GameObject.Find("publicidadadmob"))
        {
            GameObject.Find("publicidadadmob").GetComponent("Menu").SendMessage("OcultaTodos");     //Ocultamos todos los banners
        }
        GuardaDatos();
        if (GameObject.Find("publicidadadmob"))
        {
            GameObject.Find("publicidadadmob").GetComponent("Menu").SendMessage("MuestraCompleto"); //Mostramos banner preciosa
        }
        LoadNivel("cocina");        //Cargamos el nivel
    }

    public void CargaNivelRealidad()
    {
        if (GameObject.Find("publicidadadmob"))
        {
            GameObject.Find("publicidadadmob").GetComponent("Menu").SendMessage("OcultaTodos");     //Ocultamos todos los banners
        }
        GuardaDatos();
        if (GameObject.Find("publicidadadmob"))
        {
            GameObject.Find("publicidadadmob").GetComponent("Menu").SendMessage("MuestraCompleto"); //Mostramos banner preciosa
        }
        LoadNivel("realidad");        //Cargamos el nivel
    }

    public void CargaNivelJump()
    {
        if (GameObject.Find("publicidadadmob"))
        {
            GameObject.Find("publicidadadmob").GetComponent("Menu").SendMessage("OcultaTodos");     //Ocultamos todos los banners
        }
        GuardaDatos();
        if (GameObject.Find("publicidadadmob"))
        {
            GameObject.Find("publicidadadmob").GetComponent("Menu").SendMessage("MuestraCompleto"); //Mostramos banner preciosa
        }
        LoadNivel("Jumpgame");        //Cargamos el nivel
    }

    public void CargaNivelDance()
    {
        if (GameObject.Find("publicidadadmob"))
        {
            GameObject.Find("publicidadadmob").GetComponent("Menu").SendMessage("OcultaTodos");     //Ocultamos todos los banners
        }
        GuardaDatos();
        if (GameObject.Find("publicidadadmob"))
        {
            GameObject.Find("publicidadadmob").GetComponent("Menu").SendMessage("MuestraCompleto"); //Mostramos banner preciosa
        }
        LoadNivel("salabailechica");        //Cargamos el nivel
    }

    public void CargaNivelPlataforma()
    {
        if (GameObject.Find("publicidadadmob"))
        {
            GameObject.Find("publicidadadmob").GetComponent("Menu").SendMessage("OcultaTodos");     //Ocultamos todos los banners
        }
        GuardaDatos();
        if (GameObject.Find("publicidadadmob"))
        {
            GameObject.Find("publicidadadmob").GetComponent("Menu").SendMessage("MuestraCompleto"); //Mostramos banner preciosa
        }
        LoadNivel("plataforma");        //Cargamos el nivel
    }

    public void CargaNivelConecta()
    {
        if (GameObject.Find("publicidadadmob"))
        {
            GameObject.Find("publicidadadmob").GetComponent("Menu").SendMessage("OcultaTodos");     //Ocultamos todos los banners
        }
        GuardaDatos();
        if (GameObject.Find("publicidadadmob"))
        {
            GameObject.Find("publicidadadmob").GetComponent("Menu").SendMessage("MuestraCompleto"); //Mostramos banner preciosa
        }
        LoadNivel("conectatres");
    }

    public void PulsaNoAds()        //Si no se ve publi pues que se muestre la tienda
    {
        if (GameObject.Find("publicidadadmob"))
        {
            GameObject.Find("publicidadadmob").GetComponent("Menu").SendMessage("OcultaTodos");     //Ocultamos todos los banners
        }
        // The flag is saved first so the intro scene can open the shop; Salir also saves and loads
        // "intro".
        PlayerPrefs.SetInt("AbreTienda", 1);
        Salir();
    }

    public void PulsaCompraPx()        //Si no se ve publi pues que se muestre la tienda
    {
        if (GameObject.Find("publicidadadmob"))
        {
            GameObject.Find("publicidadadmob").GetComponent("Menu").SendMessage("OcultaTodos");     //Ocultamos todos los banners
        }
        PlayerPrefs.SetInt("AbreTienda", 1);
        Salir();
    }


    public void AjustaPaisaje()         //Aumentamos el paisaje en uno y nos dejamos uno sólo
    {
        for (int i = 0; i < PaisajesObj.Length; i++)
        {
            PaisajesObj[i].SetActive(false);
        }
        // FondoIdx comes straight from prefs; it must be below PaisajesObj.Length.
        PaisajesObj[FondoIdx].SetActive(true);

        // Music plays only when the "Musica" key equals 1; a missing key mutes it.
        if (PlayerPrefs.GetInt("Musica") == 1)
        {
            GameObject.Find("MusicaFondo").GetComponent<AudioSource>().mute = false;
        }
        else GameObject.Find("MusicaFondo").GetComponent<AudioSource>().mute = true;
    }

    public void CamaraNormal()
    {
        Camera.main.transform.position = PosCam;        //Cuando pulsa otro botten volvemos a mostrar toda la camara
        Camera.main.fieldOfView = 40;
        Zoom = false;
    }

    public void PulsaBotonPaisaje()
    {
        CamaraNormal();
        BotonPeloPulsado = false;       //Reseteamos las banderas
        BotonRopaPulsado = false;
        BotonOjosPulsado = false;
        BotonFondoPulsado = true;
        GetComponent<AudioSource>().PlayOneShot(Beep);      //Y sonamos el beep
        FondoIdx++;                     //Aumentamos el indice en uno
        if (FondoIdx > PaisajesObj.Length - 1)       //Y si hemos llegado al final volvemos a empezar
        {
            FondoIdx = 0;
        }

        AjustaPaisaje();        //Ajustamos el paisaje
    }

    public void PulsaJuegos()
    {
        GetComponent<AudioSource>().PlayOneShot(Beep);
        // panelvis flips independently of the panel's real state, so both must start out in step.
        JuegosVis.GetComponent<CPanel>().Muestra(!JuegosVis.activeSelf);
        panelvis = !panelvis;
        if (panelvis)
        {
            if (GameObject.Find("publicidadadmob"))
            {
                GameObject.Find("publicidadadmob").GetComponent("Menu").SendMessage("OcultaTodos");     //Ocultamos todos los banners
            }

        }
        else MuestraBanner();
    }

    public void PulsaBotonTienda(bool activa)
    {
        GetComponent<AudioSource>().PlayOneShot(Beep);
        TiendaVis.GetComponent<CPanel>().Muestra(activa);
        // The static flags let other scripts and Update know that the shop is open; while it is
        // open, Update skips all touch handling.
        tienda1.Oculta = !activa;          //Mostramos el panel de la tienda
        TiendaVisible = activa;

        if (activa) GetComponent<tienda1>().RefrescaPuntos();        //por si ha ganado puntos

        if (TiendaVisible)      //si esta vivisle que no haya publi visible
        {

            if (GameObject.Find("publicidadadmob"))
            {
                GameObject.Find("publicidadadmob").GetComponent("Menu").SendMessage("OcultaTodos");     //Ocultamos todos los banners
            }
        }
        else MuestraBanner();

        // Re-applied every time the shop opens or closes so newly bought items show at once.
        ColocaObjetos();        //por si ha habilitado un nuevo objeto
    }

    public void PulsaBotonGestos()
    {
        GetComponent<AudioSource>().PlayOneShot(Beep);      //Sonamos el beep
        GameObject.Find("unitychan").GetComponent("FaceUpdate").SendMessage("Siguiente");   //Le decimos que ya sabemos que lo esta bordando y le enviamos a la siguiente gesticulacion
    }

    void ZoomEnCara()
    {
        // Zooming is skipped when already zoomed, so the saved camera height is not moved twice;
        // CamaraNormal resets it.
        if (Zoom)   //Si esta zoomeado no hacemos nada
        {
            return;
        }
        Vector3 pos = Camera.main.transform.position;       //Nos vamos a por la cara
        pos.y = 1.4f;
        Camera.main.transform.position = pos;
        Camera.main.fieldOfView = 13;
        Zoom = true;
        BotonOjosPulsado = true;
    }

    public void PulsaBotonOjos()
    {
        ZoomEnCara();
        BotonOjosPulsado = true;        //banderes
        BotonPeloPulsado = false;
        BotonRopaPulsado = false;
        BotonFondoPulsado = false;
        OjosIdx++;                       //Cabiamos la textura del color de los ojos
        if (OjosIdx > ColorIzq.Length - 1)
        {
            OjosIdx = 0;
        }
        OjoIzq.SetTexture("_MainTex", ColorIzq[OjosIdx]);

        GestionaPubli();
    }

    public void PulsaBotonHabla()
    {
        ZoomEnCara();               //Otra chupiguay
        BotonOjosPulsado = true;
        GetComponent<AudioSource>().PlayOneShot(Beep);
    }

    public void PulsaBotonPelo()
    {
        CamaraNormal();
        BotonPeloPulsado = true;        //Las banderas
        BotonRopaPulsado = false;
        BotonOjosPulsado = false;
        BotonFondoPulsado = false;
        GetComponent<AudioSource>().PlayOneShot(Beep);      //Beep
        PanelColores.SetActive(true);
        panelPelos.SetActive(false);
    }

    public void CambiaColorPelo(int cual)
    {
        GetComponent<AudioSource>().PlayOneShot(Beep);      //Beep
        PeloIdx = cual;                     //Indicamos el pelo y eso, nada más... esta fácil ya no?? jaj
        Pelo.SetTexture("_MainTex", ColorPelo[PeloIdx]);
        GameObject.Find("unitychan").GetComponent("IdleChanger").SendMessage("PonFeliz");   //Que se ponga contenta
    }

    public void PulsaBotonPeloCorto()
    {
        CamaraNormal();
        TipoPeloCorto = 0;
        GetComponent<AudioSource>().PlayOneShot(Beep);//Beep
        panelPelos.SetActive(true);
        PanelColores.SetActive(false);
    }

    public void BtnPeloElfo()
    {
        GetComponent<AudioSource>().PlayOneShot(Beep);//Beep
        TipoPeloCorto = 4;
        AjustaMelena();
        PlayerPrefs.SetInt("TipoPeloCorto", TipoPeloCorto);
    }
    public void BtnPeloFlequillo()
    {
        GetComponent<AudioSource>().PlayOneShot(Beep);//Beep
        TipoPeloCorto = 3;
        AjustaMelena();
        PlayerPrefs.SetInt("TipoPeloCorto", TipoPeloCorto);
    }
    public void BtnPeloCasco()
    {
        GetComponent<AudioSource>().PlayOneShot(Beep);//Beep
        TipoPeloCorto = 3;
        AjustaMelena();
        PlayerPrefs.SetInt("TipoPeloCorto", TipoPeloCorto);
    }
    public void BtnPeloCorto()
    {
        GetComponent<AudioSource>().PlayOneShot(Beep);//Beep
        TipoPeloCorto = 0;
        AjustaMelena();
        PlayerPrefs.SetInt("TipoPeloCorto", TipoPeloCorto);
    }
    public void BtnPeloMedio()
    {
        GetComponent<AudioSource>().PlayOneShot(Beep);//Beep
        TipoPeloCorto = 2;
        AjustaMelena();
        PlayerPrefs.SetInt("TipoPeloCorto", TipoPeloCorto);
    }
    public void BtnPeloLargo()
    {
        GetComponent<AudioSource>().PlayOneShot(Beep);//Beep
        TipoPeloCorto = 1;
        AjustaMelena();
        PlayerPrefs.SetInt("TipoPeloCorto", TipoPeloCorto);
    }

    public void PulsaBotonPoses()
    {
        GetComponent<AudioSource>().PlayOneShot(Beep);//Beep
        GameObject.Find("unitychan").GetComponent("IdleChanger").SendMessage("SiguientePose");  //Y le decimos que cambie de posicion
    }

    public void PulsaBotonAnima()
    {
        GetComponent<AudioSource>().PlayOneShot(Beep);//Beep
        GameObject.Find("unitychan").GetComponent("IdleChanger").SendMessage("SiguienteAnimacion");  //Y le decimos que cambie de posicion
    }

    public void Salir()
    {
        GuardaDatos();      //Guardamos los datos
        LoadNivel("intro");
    }

    public void LoadNivel(string nivel)
    {
        // An active Loading object or a started run (Corriendo) means a load is already under way,
        // so repeated presses are ignored.
        if (Loading.activeSelf || Corriendo > 0) return;
        GetComponent<AudioSource>().Stop();
        GetComponent<AudioSource>().pitch = 1.2f;
        GetComponent<DemoEasyTTS>().Habla2("adios");

        StartCoroutine(CargaYa(nivel));
    }

    IEnumerator CargaYa(string nivel)
    {
        Corriendo = 1;
        // The one-second delay lets the goodbye speech start before the scene switch; Corriendo =
        // 1 meanwhile makes Update turn the character and start her running.
        yield return new WaitForSeconds(1);
        Loading.SetActive(true);
        Application.LoadLevel(nivel);
    }


    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))   //Si pulsan el escape
        {
            if (TiendaVisible == false)
            {
                if (GameObject.Find("publicidadadmob"))
                {
                    GameObject.Find("publicidadadmob").GetComponent("Menu").SendMessage("MuestraCompleto");
                }
                this.Salir();       //que salga
            }
            else
            {
                PulsaBotonTienda(false);        //Osino que cierre la tienda
            }

            return;
        }

        if (TiendaVisible)  //Si el panel de la tienda esta visible lo primero es salir de aqui
        {
            return;
        }

        //Esta sección solo si tenemos una Xica! (Creo que en la pantalla intro)
        if ((Corriendo == 1) && (Xica))
        {
            // Runs once: Corriendo moves to 2 straight away, so the turn is not repeated each
            // frame.
            Xica.transform.Rotate(0, -90, 0);       //La girramos a la izquierda
            Corriendo = 2;
            GameObject.Find("unitychan").GetComponent("IdleChanger").SendMessage("Corre");  //Le decimos que corra

        }
        // This line checks only Corriendo, not Xica, so it assumes Xica is set whenever a load
        // starts.
        if (Corriendo == 2)
            Xica.transform.Translate(0, 0, 2 * Time.deltaTime);     //Y se va corriendo, de esta manera se va como a un lado y no la vemos






        //Lo clasico, segun pulsan botones...
        if (Input.GetMouseButton(0))        //Si pulsan el boton izquierdo
        {
            Pulsado = true;
            RaycastHit hit;                                 //Este pulso es para el panel translúcido
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);        //Disparamos rayo desde la camara
            // Only colliders within 50 units are tested; a miss leaves the touch state unchanged.
            bool colisiona = Physics.Raycast(ray, out hit, 50);             //Esto devuelve FALSE si el rayo no choca con nada y TRUE si choca
            if (colisiona)                      //Si el click de raton colisiona con un objeto miramos nombre del objeto y Tag, si tiene esos datos es que es la xica, no el fondo
            {
                string cual = hit.transform.gameObject.name;

                if (cual == "totoro")       //Si tiene el tag del BotonDragon... le sumanos un poco de fuerza como el bicho
                {
                    // The impulse is scaled by deltaTime, so the push per frame shrinks as the
                    // frame rate goes up; at 60 fps it is about 1.67 upward.
                    hit.transform.gameObject.GetComponent<Rigidbody>().AddForce(new Vector3(0, 100 * Time.deltaTime, 0), ForceMode.Impulse);
                }

                if (cual == "spine05")          //Si se acaricia el cuerpo
                {
                    if (!TocaCuerpo)
                    {
                        // The Lerp result is overwritten on the next line, so the hearts jump
                        // straight to the hit point, and only on the first frame of a touch.
                        Corazones.transform.position = Vector3.Lerp(Corazones.transform.position, hit.point, 1 * Time.deltaTime);
                        Corazones.transform.position = hit.point;
                    }
                    TocaCuerpo = true;
                    // Petting raises mood by 0.2 per second while held, so going from 0 to 99
                    // takes about 495 s of contact; the message at 99 is the usual way to reach
                    // 100.
                    EstadoFlo += 0.2f * Time.deltaTime;      //Si me toca me hace feliz!
                    GameObject.Find("unitychan").GetComponent<IdleChanger>().SendMessage("Sonrie");     //Le decimos que le gusta
                    Corazones.GetComponent<ParticleSystem>().enableEmission = true;     //Que salgan los corazones
                    if (EstadoFlo > 100)
                    {
                        EstadoFlo = 100;
                    }
                    Estado = (int)EstadoFlo;
                    // Fires only when the int value reads 99 and no other timed action is pending;
                    // it then forces 100 so the message is not repeated until Estado drops again.
                    if ((Estado == 99) && (TActuando == 0))     //Si estoy a punto de enchufar el 100 y no he mostrado el mensaje de que esta relajada
                    {
                        TActuando = Time.time;      //Marco actuando
                        GetComponent<DemoEasyTTS>().Habla2("relax");        //Ahora ya le digo lo de relax
                        GameObject.Find("microgameobject").GetComponent<MicroControl>().Hablando();
                        Estado = 100;
                        EstadoFlo = 100;
                        ActualizaBotones();
                    }


                    //Y aqui le hacemos coMida
                    ComidaF -= 0.2f * Time.deltaTime;
                    if (ComidaF < 0)
                    {
                        ComidaF = 0;
                    }
                    Comida = (int)ComidaF;
                }

            }


        }
        if (Input.GetMouseButtonUp(0))      //Si pulsan el boton izquierdo
        {
            Pulsado = false;
            if (TocaCuerpo)
            {
                TocaCuerpo = false;

            }

            Corazones.GetComponent<ParticleSystem>().enableEmission = false;        //Apagamos los corazones
            ActualizaBotones();
        }

        // Runs once on the first frame, after every Start; CargaEstados runs again here, so saved
        // values overwrite any change made earlier in that first frame.
        if (!BotonesOk)         //Si no se han actualizado los botones en su primera ejecucion los actualizamos
        {
            ActualizaBotones();
            CargaEstados();
            BotonesOk = true;
        }
        // TActuando doubles as the "relax" message lock and the state-tick lock; clearing it after
        // 2 s reopens both. A TActuando left at 0 means "idle", so a Time.time of exactly 0 would
        // look idle.
        if (TActuando > 0)      //Ponemos el tiempo global a 0 cuando llega a 2
        {
            if (Time.time - TActuando > 2)
            {
                TActuando = 0;
            }
        }
        // Runs at most once per 2 s window because TActuando is set here and cleared after 2 s;
        // the floor-mod test holds for a whole second, so without that guard ActualizaEstados
        // would fire every frame of that second. Example: at 40.3 s, floor is 40, 40 % 20 == 0, it
        // runs once, TActuando = 40.3, and it may run again only after 42.3 s, when floor is no
        // longer 40. Nothing runs in the first 10 s, and only on the object named "Interface".
        if ((Mathf.FloorToInt(Time.timeSinceLevelLoad) % 20 == 0) && (Time.timeSinceLevelLoad > 10) && (name == "Interface") && (TActuando == 0))       //Cada 20 segundos se actualizan los estados, y sólo SOLO si esta el interface
        {
            Debug.Log(name);
            TActuando = Time.time;
            ActualizaEstados();
        }


        // The button canvas is hidden for the frames in which a high resolution shot is being
        // taken.
        if (ScreenCapture.takeHiResShot)
        {
            CanvasBotones.SetActive(false); //Dejamos de mostrar el canvaS
        }
        else
        {
            CanvasBotones.SetActive(true);
        }

        // Eases the camera toward y = 1.86 at 8 per second until within 0.01. ZoomEnCara sets y to
        // 1.4 and sets this flag, so the camera pans from there up to 1.86.
        if (BotonOjosPulsado)
        {
            Vector3 pos = Camera.main.transform.position;
            pos.y = 1.86f;
            Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, pos, 8 * Time.deltaTime);
            if (Vector3.Distance(pos, Camera.main.transform.position) < 0.01f)
            {
                BotonOjosPulsado = false;       //Y le decimos que ya no tiene que bajar
            }
        }

        if (Input.GetMouseButtonUp(0))      //Al soltar reiniciamos tambien 
        {
            BotonPeloPulsado = false;       //Flags para controlar que tiene que hacer cada vez
            BotonRopaPulsado = false;
        }

    }
}
