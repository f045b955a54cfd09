/*
 * Builds the training scene: the fighter with a hidden sword child, a sword pickup, two
 * enemy-tagged zombies with weapon triggers, a ball, music, on-screen controls and a camera that
 * follows her. Fields left unset here are filled with placeholders once this method returns.
 */
using System.Reflection;
using UnityEngine;
using ZalriLix;

namespace GameHost
{
    public partial class Host
    {
        /// <summary>The training fight: she picks up a sword and fights zombies against the clock.</summary>
        static void Training()
        {
            GameObject chan = Obj("unitychan");
            chanentrena fighter = Add<chanentrena>(chan);
            Add<Rigidbody>(chan).useGravity = false;
            Add<Animator>(chan);
            Collider<CapsuleCollider>(chan);
            Sound(chan);
            // A one-slot array with its clip already set, so no placeholder is added to it.
            fighter.animations = new[] { new AnimationClip { name = "ATTACK00" } };
            fighter.EspadaPlayer = Obj("EspadaPlayer", new Vector3(0.3f, 1, 0.3f), chan.transform);
            Add<armaplayer>(fighter.EspadaPlayer);
            Collider<SphereCollider>(fighter.EspadaPlayer, 0.3f, true);
            Add<rotaespada>(fighter.EspadaPlayer);
            Sound(fighter.EspadaPlayer);
            GameObject light = Obj("LuzEspada", Vector3.zero, fighter.EspadaPlayer.transform);
            Add<Light>(light);
            Add<luzespada>(light);
            // The load awakes scripts only on active objects, so the sword's scripts and its
            // light's wait until the sword is activated.
            fighter.EspadaPlayer.SetActive(false);
            Collider<SphereCollider>(Obj("Pie", new Vector3(0, 0.1f, 0.2f), chan.transform), 0.1f);

            GameObject sword = Obj("Espada", new Vector3(0, 0.5f, 3));
            Collider<SphereCollider>(sword, 0.5f, true);
            Add<ZALVITIA.Rotator>(sword);
            for (int i = 1; i <= 2; i++)
            {
                // With i = 1 the zombie stands at (1.2, 0, 0); with i = 2 it stands at (-5, 0, 5).
                GameObject zombie = Obj("Zombie" + i, new Vector3(i == 1 ? 1.2f : -5, 0, i == 1 ? 0 : 5));
                zombie.tag = "Enemy";
                Add<MueveZombie>(zombie);
                Add<Animation>(zombie);
                Add<Rigidbody>(zombie).useGravity = false;
                Collider<CapsuleCollider>(zombie);
                Sound(zombie);
                GameObject weapon = Obj("ArmaZombie" + i, new Vector3(0, 1, 0.4f), zombie.transform);
                weapon.tag = "ArmaEnemiga";
                Collider<SphereCollider>(weapon, 0.2f, true);
            }
            // Matches the two zombies the loop makes.
            EnemigosManager.Numero = 2;
            Collider<SphereCollider>(Obj("Ataud", new Vector3(3, 0, 3)), 1);
            GameObject ball = Obj("pelota", new Vector3(0, 0.2f, 1));
            Add<pelota>(ball);
            Add<Rigidbody>(ball).useGravity = false;
            Collider<SphereCollider>(ball, 0.2f);
            Music("MusicaFondo");

            fighter.Mandos = Ui("Mandos");
            Add<Canvas>(fighter.Mandos);
            GameObject attack = Button("Ataca1", (pressed, argument) => fighter.Ataca1(), fighter.Mandos.transform);
            Add<PointerListener>(attack);
            GameObject jump = Button("Salta", (pressed, argument) => fighter.Salta(), fighter.Mandos.transform);
            Add<PointerListener>(jump).Direction = eMovementDirection.Up;
            // With no parent, the Salir button goes straight under the scene canvas.
            Buttons(fighter, null, "Salir");
            fighter.FondoColor = Add<GUITexture>(Obj("FondoColor"));
            fighter.loading = Panel("loading");

            Camera cam = MainCamera(new Vector3(0, 5, -10), 60);
            SmoothFollow follow = Add<SmoothFollow>(cam.gameObject);
            // target is private, so it is set by reflection; if no such field exists, GetField
            // returns null and SetValue throws a NullReferenceException.
            typeof(SmoothFollow).GetField("target", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(follow, chan.transform);
            Collider<SphereCollider>(Obj("EdgeTrigger", new Vector3(0, 0, 10)), 1, true).gameObject.AddComponent<EdgeTrigger>();
            Add<SceneLoader>(Obj("SceneLoader"));
        }
    }
}
