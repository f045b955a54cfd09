/*
 * Builds three rooms, each with an Interface script that gets its labels, a dark panel and an exit
 * button. The kitchen also has a girl with a mouth collider and a tray whose foods each carry
 * their own canvas label; the bedroom has a girl and a dragon; and the camera room has a picture
 * plane, a mirror script and a camera-switch button.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GameHost
{
    public partial class Host
    {
        /// <summary>The foods on the kitchen tray, left to right from the centre, 1.5 apart.</summary>
        static readonly (string name, float x)[] Foods =
        {
            ("Leche", 0), ("Galletas", 1.5f), ("Crema", 3), ("Donuts", 4.5f), ("Cake", -1.5f), ("Burguer", -3), ("Sandwich", -4.5f)
        };

        /// <summary>The kitchen: a tray of foods to buy with coins and throw to the girl.</summary>
        static void Kitchen()
        {
            MainCamera(new Vector3(0, 1, -6), 40);
            GameObject ui = Obj("Interface");
            interfacecocina kitchen = Add<interfacecocina>(ui);
            Sound(ui);
            Music("Musica");
            kitchen.MonedasInfo = Label("MonedasInfo");
            kitchen.ComidaInfo = Label("ComidaInfo");
            // botonvibra starts disabled on the food label.
            Add<botonvibra>(kitchen.ComidaInfo.gameObject).enabled = false;
            kitchen.Loading = Label("Loading");
            kitchen.PanelOscuro = Panel("PanelOscuro", false);
            Buttons(kitchen, null, "CompraLeche", "CompraGalletas", "CompraCrema", "CompraDonuts", "CompraCake", "CompraBurguer", "CompraSandw", "BotonSalir");

            GameObject girl = Obj("chicacocina", new Vector3(0, 0, 8));
            AnimationClip[] faces = Clips("face_", 10);
            FaceAnimator(girl, faces);
            Add<IdleChanger>(girl);
            Add<FaceUpdate>(girl).animations = faces;
            Sound(girl);
            Add<bocacollider>(Obj("Boca", new Vector3(0, 1.4f, 0.2f), girl.transform));
            // Find is passed true, so the mouth just made is found even if it is hidden.
            Collider<SphereCollider>(Find("Boca", true), 0.1f);

            GameObject tray = Obj("Bandeja", new Vector3(0, 0.5f, 0));
            Add<bandejacocina>(tray);
            foreach (var (name, x) in Foods)
            {
                GameObject food = Obj(name, new Vector3(x, 0, 0), tray.transform);
                // Each food is turned 180° about y.
                food.transform.localRotation = Quaternion.Euler(0, 180, 0);
                objetoinfla item = Add<objetoinfla>(food);
                Sound(food);
                Collider<SphereCollider>(food, 0.5f);
                GameObject info = Obj(name + "Canvas", Vector3.zero, food.transform);
                // Each food's Info label sits under its own Canvas, so disabling that Canvas hides
                // the label from Find and show.
                Add<Canvas>(info);
                item.Info = Label("Info", info.transform);
            }
        }

        /// <summary>The bedroom: she sleeps and her sleep fills up.</summary>
        static void Bedroom()
        {
            MainCamera(new Vector3(0, 1, -6), 40);
            GameObject ui = Obj("Interface");
            InterfaceHabitacion room = Add<InterfaceHabitacion>(ui);
            Sound(ui);
            Music("Musica");
            room.Chica = Obj("Chica");
            room.anim = Add<Animator>(room.Chica);
            // The dragon is placed at (1.5, 1, 1).
            room.Dragon = Obj("dragon", new Vector3(1.5f, 1, 1));
            room.dormir = Label("dormir");
            room.PanelOscuro = Panel("PanelOscuro", false);
            Buttons(room, null, "BotonSalir");
        }

        /// <summary>The camera room: the device camera's picture on a plane, and a mirror.</summary>
        static void CameraRoom()
        {
            Camera cam = MainCamera(new Vector3(0, 0, -10), 60);
            // espejo sits on the camera.
            Add<espejo>(cam.gameObject);
            GameObject ui = Obj("Interface");
            interfacerealidad room = Add<interfacerealidad>(ui);
            Sound(ui);
            room.PanelOscuro = Panel("PanelOscuro", false);
            GameObject plane = Obj("PlanoFondo");
            Add<Renderer>(plane);
            transparente picture = Add<transparente>(plane);
            // BtnCamara calls ConmutaCamara on the plane's transparente script, and Rota is wired
            // to the same script.
            picture.BtnCamara = Button("BtnCamara", (pressed, argument) => picture.ConmutaCamara());
            Buttons(picture, null, "Rota");
            Buttons(room, null, "BotonSalir");
        }
    }
}
