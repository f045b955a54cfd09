/*
 * Drives a customizable creature on screen. Start caches the rest poses of child parts found by
 * name, reads one trait set from PlayerPrefs through LeeAdn and ParseColor, and FijaAdn applies
 * those traits to the mesh, textures, colours, eye spacing and sizes. Each frame Update runs an
 * idle loop of breathing, fin flapping and timed blinks. While the mouse button is held it turns
 * both eyes toward the pointer, and it restores them on release. Once Despegar has been called,
 * Update only lifts the object upward and skips every other behaviour.
 */
using UnityEngine;
using System;

public class animabixojuego : MonoBehaviour {

    /// <summary>
    /// Rest scales captured in Start. FijaAdn resets to them before scaling, so repeated calls do
    /// not compound.
    /// </summary>
    private Vector3 EscalaAct;
    private Vector3 EscalaActOjo;
    private Vector3 EscalaActBoca;

    private Vector3 PosOjoDer;
    private Vector3 PosOjoIzq;

    /// <summary>
    /// While true the fins stay still. Update clears it in each whole second divisible by ten, and
    /// AbreAleta sets it again once a flap completes.
    /// </summary>
    private bool InvAleta = true;
    /// <summary>
    /// Direction of the breathing cycle in Respira: false grows the y scale, true shrinks it.
    /// </summary>
    private bool InvEscala = false;

    private Vector3 PosInicial;

    private Quaternion Ojo1;
    private Quaternion Ojo2;

    private Quaternion Aleta1;
    private Quaternion Aleta2;

    public Renderer MatOjoDer;
    public Renderer MatOjoIzq;
    public Renderer MatPiel;

    private int NumBixos = 1;
    private int Bixoactual;
    private int Piel;

    public AudioClip Beep;

    public Mesh[] Aspectos;
    public Texture[] Pieles;
    public Texture[] Bocas;
    public Texture BocaTriste;
    public Texture BocaCome;

    public GameObject ParpadoDer;
    public GameObject ParpadoIzq;

    /// <summary>
    /// Time.time of the last eye closing, or 0 when no blink is in progress; Update uses it to time
    /// the opening and the pause before the next blink.
    /// </summary>
    private float TCerrado;

    private bool Despega = false;

    public void Despegar()
    {
        Despega = true;
    }

    private class MiAdn
    {
        public int Forma = 0;
        public int Piel = 0;
        public Color ColorOjo = new Color(0, 0, 1);
        public Color ColorPiel = new Color(.5f, .5f, 1);
        public int SepOjos = 1;
        public int TamOjo = 95;
        public int Aspecto = 100;
        public int Boca = 1;
    }
    /// <summary>
    /// Sized by NumBixos in Start with only index 0 filled; Bixoactual selects the entry that
    /// LeeAdn writes.
    /// </summary>
    MiAdn[] ADN;

    /// <summary>
    /// PlayerPrefs.GetInt gives 0 for a missing key and GetString gives an empty string, so absent
    /// keys replace the MiAdn defaults with 0 and both colours with white from ParseColor.
    /// </summary>
    void LeeAdn()
    {
       
        string col = PlayerPrefs.GetString("ColorOjo");
        Debug.Log(col + " ojo...  ");
        ADN[Bixoactual].ColorOjo = ParseColor(col);
        ADN[Bixoactual].ColorPiel = ParseColor(PlayerPrefs.GetString("ColorPiel"));
        ADN[Bixoactual].SepOjos = PlayerPrefs.GetInt("SepOjos");
        ADN[Bixoactual].TamOjo = PlayerPrefs.GetInt("TamOjos");
        ADN[Bixoactual].Aspecto = PlayerPrefs.GetInt("Aspecto");
        ADN[Bixoactual].Forma = PlayerPrefs.GetInt("Forma");
        ADN[Bixoactual].Piel = PlayerPrefs.GetInt("Piel");
        ADN[Bixoactual].Boca = PlayerPrefs.GetInt("Boca");
    }


    // Use this for initialization
	void Start () {
        
        PosInicial = transform.position;
        ADN = new MiAdn[NumBixos];
        EscalaAct = transform.localScale;
        EscalaActOjo=GameObject.Find("OjoDer").transform.localScale;
        EscalaActBoca = GameObject.Find("Boca").transform.localScale;
        Ojo1 = GameObject.Find("OjoDer").transform.localRotation;
        PosOjoDer = GameObject.Find("OjoDer").transform.localPosition;
        PosOjoIzq = GameObject.Find("OjoIzq").transform.localPosition;
        Ojo2 = GameObject.Find("OjoIzq").transform.localRotation;
        Aleta1 = GameObject.Find("AletaDer").transform.localRotation;
        Aleta2 = GameObject.Find("AletaIzq").transform.localRotation;
        Bixoactual = 0;
        // The element must exist before LeeAdn writes into it, and LeeAdn must run before FijaAdn
        // reads it.
        ADN[0] = new MiAdn();
        LeeAdn();
        FijaAdn(0);

        
    }

    /// <summary>
    /// Forma, Piel and Boca index straight into Aspectos, Pieles and Bocas, so a stored value
    /// outside those arrays throws here.
    /// </summary>
    void FijaAdn(int c)
    {
        transform.localScale = EscalaAct;
        Debug.Log("Aspecto num: " + ADN[c].Forma);
        gameObject.GetComponent<SkinnedMeshRenderer>().sharedMesh = Aspectos[ADN[c].Forma];
        GetComponent<SkinnedMeshRenderer>().material.mainTexture = Pieles[ADN[c].Piel];
        ParpadoDer.GetComponent<Renderer>().material.color = ADN[c].ColorPiel;
        ParpadoIzq.GetComponent<Renderer>().material.color = ADN[c].ColorPiel;
        GameObject.Find("Boca").GetComponent<Renderer>().material.mainTexture = Bocas[ADN[c].Boca];
        GameObject.Find("Boca").transform.localScale = EscalaActBoca;

        MatOjoDer.material.color = ADN[c].ColorOjo;
        MatOjoIzq.material.color = MatOjoDer.material.color;
        MatPiel.material.color = ADN[c].ColorPiel;
        GameObject.Find("AletaDer").GetComponent<Renderer>().material.color = ADN[c].ColorPiel;
        GameObject.Find("AletaIzq").GetComponent<Renderer>().material.color = ADN[c].ColorPiel;
        GameObject.Find("PieDer").GetComponent<Renderer>().material.color = ADN[c].ColorPiel;
        GameObject.Find("PieIzq").GetComponent<Renderer>().material.color = ADN[c].ColorPiel;
        Transform ojomirar=GameObject.Find("OjoDer").transform;
        ojomirar.localPosition = PosOjoDer;
        ojomirar.localScale = EscalaActOjo;

        Vector3 mipos=ojomirar.localPosition;
        // SepOjos is in thousandths of a local unit and moves the eyes apart symmetrically:
        // SepOjos 20 shifts the right eye by +0.02 and the left by -0.02 on x.
        mipos.x += (ADN[c].SepOjos) / 1000f;
        ojomirar.localPosition =mipos;

        // TamOjo is a percentage of the rest eye scale, applied uniformly: with the default 95 and
        // a rest x of 1, both eyes become 0.95 on every axis.
        float e = (ADN[c].TamOjo / 100f) *  ojomirar.localScale.x ;
        Debug.Log(e);

        ojomirar.localScale = new Vector3(e, e, e);


        ojomirar= GameObject.Find("OjoIzq").transform;
        ojomirar.localPosition = PosOjoIzq;
        ojomirar.localScale = EscalaActOjo;
        
         mipos = ojomirar.localPosition;
        mipos.x -= (ADN[c].SepOjos) / 1000f;
        ojomirar.localPosition = mipos;
        ojomirar.localScale = new Vector3(e, e, e);

        // Aspecto widens only the body's x as a percentage, and the skin texture is shifted
        // vertically to match: e of 4 gives an offset of -0.02 + 0.02 = 0.
        e = (ADN[c].Aspecto / 100f) * transform.localScale.x;
        transform.localScale = new Vector3(e, transform.localScale.y, transform.localScale.z);
        GetComponent<SkinnedMeshRenderer>().material.mainTextureOffset = new Vector2(0, -.02f+(e/200));

        // The mouth width follows eye size at 1.1 times the TamOjo percentage of its rest width,
        // which was restored above; height and depth are kept.
        e = (ADN[c].TamOjo / 100f) * GameObject.Find("Boca").transform.localScale.x*1.1f;
        GameObject.Find("Boca").transform.localScale = new Vector3(e, GameObject.Find("Boca").transform.localScale.y, GameObject.Find("Boca").transform.localScale.z);

    }

    void Update()
    {
        if (Despega)
        {
            // Rises 22 units per second. The early return stops breathing, flapping, blinking and
            // eye tracking, and nothing here clears Despega.
            transform.Translate(new Vector3(0, 22 * Time.deltaTime, 0));
            return;
        }

        Respira();
        AbreAleta();

        // This holds for the whole second in which the truncated level time is a multiple of ten,
        // so the flag keeps being cleared throughout that second.
        if ((InvAleta == true) && (((int)(Time.timeSinceLevelLoad) % 10) == 0))
            InvAleta = false;

        // A blink starts in the first frame of any whole second divisible by five. For example,
        // lids close at 5.0, open after 0.1 s, and TCerrado clears 4 s later during second 9, so
        // each window gives one blink.
        if (((int)(Time.timeSinceLevelLoad) % 5) == 0)
        {
            if (TCerrado == 0)
            {
                TCerrado = Time.time;
                CierraOjos();
            }
        }
        
        if (TCerrado > 0)
        {
            if (((Time.time - TCerrado) > 0.1f) && (ParpadoDer.activeSelf==true))
            {
                AbreOjos();
            }
            if ((Time.time - TCerrado) > (4.0f))
                TCerrado = 0;
        }

        if (Input.GetMouseButton(0))
        {
            Transform ojoder = GameObject.Find("OjoDer").transform;
            Transform ojoizq = GameObject.Find("OjoIzq").transform;
            Vector3 miraquipos = Input.mousePosition;
            // The pointer is mirrored horizontally and vertically before conversion. Its depth
            // from the camera is ten times the x distance between the right eye and the camera.
            miraquipos.z = 10f * (ojoder.position.x - Camera.main.transform.position.x);
            miraquipos.x = miraquipos.x * -1 + Screen.width;
            miraquipos.y = Screen.height - miraquipos.y;
            Vector3 mirar = Camera.main.ScreenToWorldPoint(miraquipos);
            ojoder.LookAt(mirar);
            ojoizq.LookAt(mirar);
        }

        if (Input.GetMouseButtonUp(0))
        {
            // Releasing the button snaps both eyes back to the rotations cached in Start.
            GameObject.Find("OjoDer").transform.localRotation = Ojo1;
            GameObject.Find("OjoIzq").transform.localRotation = Ojo2;
        }
    }

    /// <summary>
    /// Blinking works by showing lid objects over the eyes and then hiding them.
    /// </summary>
    void AbreOjos()
    {
        ParpadoDer.SetActive(false);
        ParpadoIzq.SetActive(false);
    }

    void CierraOjos()
    {
        ParpadoDer.SetActive(true);
        ParpadoIzq.SetActive(true);

    }

    public void AletaUp()
    {
        
        Transform aletader = GameObject.Find("AletaDer").transform;
        
        // Skips when the fin's Euler x already exceeds 329. Otherwise it turns both fins in
        // opposite directions by 300 degrees about x, which is the same rotation as 60 degrees the
        // other way.
        if (aletader.localRotation.eulerAngles.x > 329)
            return;
       
        Transform aletaizq = GameObject.Find("AletaIzq").transform;
        aletader.Rotate(new Vector3(300, 0,0));
        aletaizq.Rotate(new Vector3(-300, 0, 0));

    }
    /// <summary>
    /// Restores the rest rotations cached in Start, undoing AletaUp or a partial flap.
    /// </summary>
    public void AletaDn()
    {
        Transform aletader = GameObject.Find("AletaDer").transform;

        Transform aletaizq = GameObject.Find("AletaIzq").transform;
        aletader.localRotation = Aleta1;
        aletaizq.localRotation = Aleta2;

    }

    /// <summary>
    /// Turns the fins at 70 degrees per second in opposite directions. When the right fin's Euler x
    /// passes 330, both snap back to rest and InvAleta ends the flap.
    /// </summary>
    void AbreAleta()
    {
        if (InvAleta == false)
        {
            Transform aletader = GameObject.Find("AletaDer").transform;
            Transform aletaizq = GameObject.Find("AletaIzq").transform;

            {
                aletader.Rotate(new Vector3(70 * Time.deltaTime, 0, 0));
                aletaizq.Rotate(new Vector3(-70 * Time.deltaTime, 0, 0));

                if (aletader.localRotation.eulerAngles.x > 330)
                {
                    aletader.localRotation = Aleta1;
                    InvAleta = true;
                    aletaizq.localRotation = Aleta2;
                }
            }
        }
    }



    /// <summary>
    /// Moves the y scale by 0.1 per second and reverses above 4.025 and below 3.98, so the cycle
    /// assumes a rest height near 4.
    /// </summary>
    void Respira()
    {
        Vector3 escala = transform.localScale;
        if (InvEscala == false)
        {
            escala.y += .1f * Time.deltaTime;
            if (escala.y > 4.025f)
            {
                InvEscala = true;
            }
        }
        else
        {
            escala.y -= .1f * Time.deltaTime;
            if (escala.y < 3.98f)
            {
                InvEscala = false;
            }
        }
        transform.localScale = escala;
    }

    /// <summary>
    /// Splits the text after "(" on commas. Text with no "(", as when no colour is saved, gives
    /// white; fewer than four parts throws IndexOutOfRangeException, and a part that fails to
    /// parse becomes 0.
    /// </summary>
    Color ParseColor(string col)
    {
        int startind;
        int lenstr;

        startind = col.IndexOf("(");
        if (startind < 0) return Color.white;
        lenstr = (col.IndexOf(")")-startind-2);
        
        string mystr = col.Substring(startind+1, lenstr);

        // ","[0] is the comma character, so this uses the char overload of Split.
        string[] mimat = mystr.Split(","[0]);

        float r, g, b,a;

        float.TryParse(mimat[0], out r);
        float.TryParse(mimat[1], out g);
        float.TryParse(mimat[2], out b);
        float.TryParse(mimat[3], out a);

        return new Color(r, g, b, a);
    }
}
