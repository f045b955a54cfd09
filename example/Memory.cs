using System.Linq;
using UnityEngine;

namespace GameHost
{
    public partial class Host
    {
        /// <summary>The memory game: twenty cards on a table, seen from a camera above.</summary>
        static void MemoryGame()
        {
            Camera cam = MainCamera(new Vector3(0, 10, 0), 60);
            cam.transform.rotation = Quaternion.Euler(90, 0, 0);
            GameObject managerObject = Obj("GameManager");
            gamemanager manager = Add<gamemanager>(managerObject);
            Sound(managerObject);
            manager.CaraFicha = Enumerable.Range(0, 10)
                .Select(i => new Material { name = "CaraFicha" + i, mainTexture = new Texture { name = "face" + i } }).ToArray();
            manager.Gato = Obj("Gato", new Vector3(0, 0, -6));
            manager.anim = Add<Animator>(manager.Gato);
            manager.Fundido = Obj("Fundido");
            Add<GUITexture>(manager.Fundido);
            manager.ColorFunde = new Color(0, 0, 0, 1);
            Music("MusicaFondo");
            Collider<SphereCollider>(Obj("Fondo", new Vector3(0, -31, 0)), 30);
            for (int i = 0; i < 20; i++)
            {
                GameObject card = Obj("Ficha" + (i + 1), new Vector3(-2.4f + 1.6f * (i % 4), 0, -4 + 2 * (i / 4)));
                Add<ficha>(card);
                Collider<SphereCollider>(card);
                // The face lies on the card's side that turns up: a tap on an open card reaches the face.
                GameObject face = Obj("Plane", new Vector3(0, 0.1f, 0), card.transform);
                Add<Renderer>(face);
                Collider<SphereCollider>(face);
            }
        }
    }
}
