/*
 * Builds the two dance scenes from the dance game's classes, filling their public fields with
 * panels, labels, buttons and objects made here. Both scenes use the same camera, and each wires
 * its buttons' clicks to the scene script's own methods.
 */
using UnityChan;
using UnityEngine;

namespace GameHost
{
    public partial class Host
    {
        /// <summary>The dance game: buttons come with the dancer's beats and score when pressed.</summary>
        static void DanceGame()
        {
            MainCamera(new Vector3(0, 1.2f, -5), 40);
            GameObject ui = Obj("Interface");
            // The salabaile script sits on Interface and receives every UI piece created below
            // through its fields.
            salabaile dance = Add<salabaile>(ui);
            dance.PanelLoading = Panel("PanelLoading", false);
            dance.luz = Add<Light>(Obj("luz"));
            dance.CartelPuntos = Label("CartelPuntos");
            dance.Mensajefin = Panel("Mensajefin");
            dance.BotonPulsa = Button("BotonPulsa", (pressed, argument) => dance.HaPulsadoBoton());
            // MakePrefab is called only after the click is wired to HaPulsadoBoton, so the object
            // it receives already carries that handler.
            Engine.MakePrefab(dance.BotonPulsa);
            Buttons(dance, null, "PulsaSalir");

            GameObject chan = Obj("unitychan");
            AnimationClip[] faces = Clips("face_", 10);
            FaceAnimator(chan, faces);
            // FaceUpdate gets the same ten face clips that FaceAnimator placed on layer 1.
            FaceUpdate face = Add<FaceUpdate>(chan);
            face.animations = faces;
            face.delayWeight = 3;
            Add<IdleChanger>(chan);
            Add<MusicStarter>(chan).refAudioSource = Sound(chan, "cancion");
            Add<Animator>(Obj("Escenario"));
            // Find is passed true so that Escenario, made on the line above, is found even when it
            // is not visible.
            Add<boxeventos>(Find("Escenario", true));
        }

        /// <summary>The dance show: the girl dances to the song under coloured lights.</summary>
        static void DanceShow()
        {
            MainCamera(new Vector3(0, 1.2f, -5), 40);
            GameObject girl = Obj("chica");
            FaceAnimator(girl, new AnimationClip[0]);
            // IdleChanger starts disabled here, unlike in the other scenes that use it.
            Add<IdleChanger>(girl).enabled = false;
            Sound(girl);
            chicabaila show = Add<chicabaila>(girl);
            show.Musica = Obj("Musica");
            // The song is attached to the Musica object, while the girl gets a sound with no clip
            // named.
            Sound(show.Musica, "cancion");
            show.Luces = Obj("Luces");
            // Visualizer and MeshRenderer on Luces both start disabled.
            Add<Visualizer>(show.Luces).enabled = false;
            Add<MeshRenderer>(show.Luces).enabled = false;
            show.Foco = Add<Light>(Obj("Foco"));
            show.Confeti = Obj("Confeti");
            Add<ParticleSystem>(show.Confeti);
            show.PanelSale = Panel("PanelSale");
            show.BotonVolver = Button("BotonVolver", (pressed, argument) => show.Regresar());
        }
    }
}
