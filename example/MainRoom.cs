/*
 * Builds the main room around the girl Xica: a unitychan child with face and pose animators,
 * spring bones and colliders, a toy, a dragon, a manga girl, and the Interface object that carries
 * the shop, speech, voice and capture scripts. FaceAnimator, Clips and Hidden are shared with the
 * other scenes. The renderers made for body, hair and eyes hand their materials to Interface, and
 * many panels start hidden under CanvasBotones, so their buttons can only be pressed once a script
 * shows the panel.
 */
using System.Linq;
using UnityChan;
using UnityEngine;
using UnityEngine.UI;

namespace GameHost
{
    public partial class Host
    {
        /// <summary>Face and mouth states play on the face layer (1); the rest on the body layer (0).</summary>
        static readonly string[] FaceStates = { "Mueveboca", "Parpadea", "parpadea_2", "Sonrie", "Abreboca", "Ojoscerrados", "eye_close@unitychan", "default@unitychan" };

        static Animator FaceAnimator(GameObject go, AnimationClip[] faces)
        {
            Animator anim = Add<Animator>(go);
            // Every fixed face state and every face clip name is mapped to layer 1; a name listed
            // twice just maps to the same layer again.
            foreach (string state in FaceStates.Concat(faces.Select(c => c.name))) anim.stateLayers[state] = 1;
            return anim;
        }

        static AnimationClip[] Clips(string prefix, int count)
        {
            // Clips("face_", 10) gives clips named face_0 to face_9.
            return Enumerable.Range(0, count).Select(i => new AnimationClip { name = prefix + i }).ToArray();
        }

        /// <summary>Objects the scene keeps hidden until a script shows them.</summary>
        static GameObject[] Hidden(string name, int count)
        {
            // Hidden("Gafas", 3) makes Gafas0, Gafas1 and Gafas2, all inactive, so Find ignores
            // them unless all is true.
            GameObject[] hidden = Enumerable.Range(0, count).Select(i => Obj(name + i)).ToArray();
            foreach (GameObject go in hidden) go.SetActive(false);
            return hidden;
        }

        /// <summary>The main room: the girl to dress and pet, her shop, her needs and the way to each game.</summary>
        static void MainRoom()
        {
            Camera cam = MainCamera(new Vector3(0, 1.2f, -5), 40);
            var zoom = Add<CamaraZoom>(cam.gameObject);
            zoom.player = cam;
            GameObject xica = Obj("Xica");
            // TouchLogicV2 on the camera gets the Xica transform as its player, not unitychan.
            Add<TouchLogicV2>(cam.gameObject).player = xica.transform;

            // unitychan is a child of Xica at zero offset, so moving Xica carries the whole
            // figure.
            GameObject chan = Obj("unitychan", Vector3.zero, xica.transform);
            AnimationClip[] faces = Clips("face_", 10);
            FaceAnimator(chan, faces);
            Add<IdleChanger>(chan).animations = Clips("pose_", 3);
            FaceUpdate face = Add<FaceUpdate>(chan);
            face.animations = faces;
            face.delayWeight = 3;
            Sound(chan);
            Collider<SphereCollider>(chan, 0.4f);
            SpringManager springs = Add<SpringManager>(chan);
            // A single SpringBone is placed 1.5 above her origin, at the hair's height.
            springs.springBones = new[] { Add<SpringBone>(Obj("SpringBone", new Vector3(0, 1.5f, 0), chan.transform)) };
            Add<RandomWind>(chan);
            Add<SpringCollider>(Obj("SpringCollider", new Vector3(0, 1.4f, 0), chan.transform));
            Collider<SphereCollider>(Obj("spine05", new Vector3(0, 1f, 0), chan.transform), 0.3f);
            // Body, hair and eyes are separate renderers so that Interface gets one material from
            // each at 492–494.
            Renderer body = Part("Cuerpo", Vector3.zero, chan.transform), hair = Part("Pelo", new Vector3(0, 1.5f, 0), chan.transform);
            Renderer eyes = Part("Ojos", new Vector3(0, 1.4f, 0.1f), chan.transform);

            GameObject manga = Obj("chicamanga", new Vector3(-1.8f, 0, 0));
            FaceAnimator(manga, new AnimationClip[0]);
            IdleChanger mangaIdle = Add<IdleChanger>(manga);
            mangaIdle.animations = Clips("manga_", 3);
            Sound(manga);
            Collider<SphereCollider>(Obj("chicacompleta", new Vector3(0, 1f, 0), manga.transform), 0.5f);

            GameObject micro = Obj("microgameobject");
            MicroControl microControl = Add<MicroControl>(micro);
            Sound(micro);
            Music("MusicaFondo");

            // The floor she stands on: a sphere so large that it is flat, its top at y 0 under the toy resting on it.
            Collider<SphereCollider>(Obj("Suelo", new Vector3(1.8f, -1000, 0)), 1000);
            // The toy's centre at y 0.4 with radius 0.4 puts its bottom at y 0, on the floor.
            GameObject toy = Obj("totoro", new Vector3(1.8f, 0.4f, 0));
            Add<totoro>(toy);
            Add<Rigidbody>(toy);
            Collider<SphereCollider>(toy, 0.4f);
            Sound(toy);
            GameObject dragon = Obj("dragon", new Vector3(1.5f, 2f, 1));
            Add<IADragonpeq>(dragon).posdragon2 = Obj("posdragon2", new Vector3(-1.5f, 2.5f, 1)).transform;
            Add<Animation>(dragon);
            Rigidbody dragonBody = Add<Rigidbody>(dragon);
            // With no gravity and a drag of 1 the dragon floats and slows down on its own.
            dragonBody.useGravity = false;
            dragonBody.drag = 1;
            Collider<SphereCollider>(dragon, 0.4f);

            GameObject ui = Obj("Interface");
            Interface iface = Add<Interface>(ui);
            DemoEasyTTS tts = Add<DemoEasyTTS>(ui);
            tienda1 shop = Add<tienda1>(ui);
            decodificavoz voice = Add<decodificavoz>(ui);
            ScreenCapture capture = Add<ScreenCapture>(ui);
            Sound(ui);

            iface.Xica = xica;
            iface.Piel = body.material;
            iface.Pelo = hair.material;
            iface.OjoIzq = eyes.material;
            iface.dragon = dragon;
            iface.totoro = toy;
            iface.gatito = Obj("gatito", new Vector3(-1, 0, -1));
            iface.Corazones = Add<ParticleSystem>(Obj("Corazones"));
            // These arrays have fixed lengths, and every slot is null except the colour list.
            iface.Objetos = new GameObject[17];
            iface.Pelucas = new GameObject[4];
            iface.Gafas = Hidden("Gafas", 3);
            iface.Sombreros = Hidden("Sombreros", 4);
            iface.PaisajesObj = new GameObject[3];
            iface.ColorPelo = new Texture[5];
            iface.ColorIzq = new Texture[5];
            // Four skin colours, from light to dark.
            iface.ColorPiel = new[] { new Color(1f, 0.87f, 0.8f), new Color(0.9f, 0.72f, 0.6f), new Color(0.65f, 0.45f, 0.3f), new Color(0.4f, 0.27f, 0.2f) };
            iface.TexturasPiel = new Texture[2];

            iface.CanvasBotones = Ui("CanvasBotones");
            Transform buttons = iface.CanvasBotones.transform;
            // The capture script gets the whole button canvas.
            capture.Botones = iface.CanvasBotones;
            iface.Nombre = Label("Nombre", buttons);
            iface.tPuntos = Label("tPuntos", buttons);
            iface.Loading = Panel("Loading", false);
            iface.panelPelos = Panel("panelPelos", false, buttons);
            iface.PanelColores = Panel("PanelColores", false, buttons);
            // The manga girl's IdleChanger gets both the hair and colour panels.
            mangaIdle.Paneles = new[] { iface.panelPelos, iface.PanelColores };
            iface.JuegosVis = Panel("PanelJuegos", false, buttons);
            Add<CPanel>(iface.JuegosVis);
            iface.TiendaVis = Panel("PanelTienda", false, buttons);
            Add<CPanel>(iface.TiendaVis);
            // One GrabandoImg object is shared by the voice script and MicroControl.
            voice.GrabandoImg = Panel("GrabandoImg", true, buttons);
            microControl.GrabandoImg = voice.GrabandoImg;
            tts.Frase = Add<InputField>(Ui("Frase", buttons));

            shop.Mensaje = Label("Mensaje", iface.TiendaVis.transform);
            shop.PuntosTotales = Label("PuntosTotales", iface.TiendaVis.transform);
            // The shop gets 21 sprites, named item0 to item20.
            shop.imagenes = Enumerable.Range(0, 21).Select(i => new Sprite { name = "item" + i }).ToArray();
            shop.PTienda = Ui("PTienda", iface.TiendaVis.transform);
            Label("Text", shop.PTienda.transform);
            Label("TxtPrize", shop.PTienda.transform);
            Add<Image>(Ui("Image", shop.PTienda.transform));
            // The pressed object is passed to BotonTiendaPulsado, so the handler receives the
            // actual button that was clicked.
            GameObject buy = Button("BtnCompra", (pressed, argument) => shop.BotonTiendaPulsado(pressed), shop.PTienda.transform);
            Label("Text", buy.transform);

            StatusButtons(buttons, "BtnEstado", "BtnComida", "BtnSuenyo");

            Buttons(iface, buttons, "PulsaBotonPelo", "PulsaBotonPeloCorto", "PulsaBotonOjos", "PulsaBotonPaisaje", "PulsaBotonPoses",
                "PulsaBotonAnima", "PulsaBotonGestos", "PulsaBotonHabla", "PulsaJuegos", "PulsaBotonTienda", "CambiaPiel", "Salir",
                "RateApp", "SuenaBeep");
            iface.BotonAds = Ui("BotonAds", buttons);
            // Both purchase buttons are children of BotonAds.
            Buttons(iface, iface.BotonAds.transform, "PulsaNoAds", "PulsaCompraPx");
            // These two close buttons deactivate their panel directly instead of calling a script
            // method.
            Button("CierraPelos", (pressed, argument) => iface.panelPelos.SetActive(false), iface.panelPelos.transform);
            Button("CierraColores", (pressed, argument) => iface.PanelColores.SetActive(false), iface.PanelColores.transform);
            Buttons(iface, iface.panelPelos.transform, "BtnPeloElfo", "BtnPeloFlequillo", "BtnPeloCasco", "BtnPeloCorto", "BtnPeloMedio", "BtnPeloLargo");
            Buttons(iface, iface.PanelColores.transform, "CambiaColorPelo");
            // The game buttons are children of PanelJuegos, so each is pressable only while that
            // panel is visible.
            Buttons(iface, iface.JuegosVis.transform, "CargaNivel", "CargaNivelMemory", "CargaNivelMusical", "CargaNivelDuerme", "CargaNivelCome",
                "CargaNivelRealidad", "CargaNivelJump", "CargaNivelDance", "CargaNivelPlataforma", "CargaNivelConecta");
            Buttons(tts, buttons, "BotonHablaPulsado");
            Buttons(voice, buttons, "BotonMicro", "BotonStopMicro");
            Buttons(capture, buttons, "TakeHiResShot");
            Buttons(microControl, buttons, "Graba");
        }
    }
}
