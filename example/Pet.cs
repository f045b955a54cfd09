/*
 * Builds the pet room from two bixoprincipal creatures made by Creature, each with an animator,
 * sound, collider and a skinned mesh with two materials. The first creature also owns the chest
 * lid and the labels, and the second gets only its own sleep label.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace GameHost
{
    public partial class Host
    {
        static bixoprincipal Creature(string name, Vector3 position)
        {
            GameObject go = Obj(name, position);
            bixoprincipal pet = Add<bixoprincipal>(go);
            pet.anim = Add<Animator>(go);
            Sound(go);
            Collider<SphereCollider>(go, 0.6f);
            pet.Meshgato = Add<SkinnedMeshRenderer>(go);
            // The two materials are named Cuerpo and Piel, so show prints them in order.
            pet.Meshgato.materials = new[] { new Material { name = "Cuerpo" }, new Material { name = "Piel" } };
            pet.Aspectos = Enumerable.Range(0, 3).Select(i => new Mesh { name = "Aspecto" + i }).ToArray();
            pet.Pieles = Enumerable.Range(0, 5).Select(i => new Texture { name = "Piel" + i }).ToArray();
            return pet;
        }

        /// <summary>The creature pet: its needs, its care and a chest.</summary>
        static void PetRoom()
        {
            MainCamera(new Vector3(0, 1, -6), 40);
            bixoprincipal pet = Creature("criatura", Vector3.zero);
            GameObject chest = Obj("Baul", new Vector3(2.5f, 0, 0));
            Collider<SphereCollider>(chest, 0.6f);
            pet.Tapa = Obj("Tapa", new Vector3(0, 0.5f, 0), chest.transform);
            // The lid starts rotated 310° about x.
            pet.Tapa.transform.localRotation = Quaternion.Euler(310, 0, 0);
            pet.InfoSuenio = Label("InfoSuenio");
            pet.DiasVidaInfo = Label("DiasVidaInfo");
            Add<ParticleSystem>(Obj("Particulas"));
            // With a null first argument, the status buttons are tied to no script.
            StatusButtons(null, "BtnEstado", "BtnComida", "BtnBanyo", "BtnSuenyo");
            Buttons(pet, null, "BanioTotal", "RecibeMedicina", "RecibeMagia", "GrabaEnNube");
            // The second creature, at (-3, 0, 3), writes its sleep to its own SuenioHabita label.
            bixoprincipal sleeper = Creature("criaturahabita", new Vector3(-3, 0, 3));
            sleeper.InfoSuenio = Label("SuenioHabita");
        }
    }
}
