/*
 * Builds the jump game: the creature Bixo is scaled up, given movement, physics, an animator and a
 * sphere collider, and its looks script gets named meshes, textures and the renderers of its body
 * parts. Three moving platforms climb to the right, and two birds fly above them.
 */
using System.Linq;
using UnityEngine;

namespace GameHost
{
    public partial class Host
    {
        /// <summary>
        /// Makes a named object at a position under a parent and returns the Renderer added to it.
        /// </summary>
        static Renderer Part(string name, Vector3 position, Transform parent)
        {
            return Add<Renderer>(Obj(name, position, parent));
        }

        /// <summary>The jump game: the creature bounces from moving platform to platform.</summary>
        static void JumpGame()
        {
            MainCamera(new Vector3(0, 0, -15), 60);
            GameObject creature = Obj("Bixo", new Vector3(-3, 0, 0));
            creature.transform.localScale = new Vector3(4, 4, 4);
            SkinnedMeshRenderer skin = Add<SkinnedMeshRenderer>(creature);
            animabixojuego looks = Add<animabixojuego>(creature);
            Playermovement movement = Add<Playermovement>(creature);
            Add<Rigidbody>(creature);
            movement.anim = Add<Animator>(creature);
            Sound(creature);
            Collider<SphereCollider>(creature, 0.3f);
            // The meshes and textures are named, so show prints which Aspecto or Piel is currently
            // in use.
            looks.Aspectos = Enumerable.Range(0, 3).Select(i => new Mesh { name = "Aspecto" + i }).ToArray();
            looks.Pieles = Enumerable.Range(0, 5).Select(i => new Texture { name = "Piel" + i }).ToArray();
            looks.Bocas = Enumerable.Range(0, 4).Select(i => new Texture { name = "Boca" + i }).ToArray();
            looks.MatPiel = skin;
            looks.MatOjoDer = Part("OjoDer", new Vector3(0.1f, 0.1f, -0.2f), creature.transform);
            looks.MatOjoIzq = Part("OjoIzq", new Vector3(-0.1f, 0.1f, -0.2f), creature.transform);
            // Each eyelid is a child of its eye at zero offset, so it moves with that eye.
            looks.ParpadoDer = Part("ParpadoDer", Vector3.zero, looks.MatOjoDer.transform).gameObject;
            looks.ParpadoIzq = Part("ParpadoIzq", Vector3.zero, looks.MatOjoIzq.transform).gameObject;
            Part("Boca", new Vector3(0, -0.05f, -0.2f), creature.transform);
            Part("AletaDer", new Vector3(0.25f, 0, 0), creature.transform);
            Part("AletaIzq", new Vector3(-0.25f, 0, 0), creature.transform);
            Part("PieDer", new Vector3(0.1f, -0.25f, 0), creature.transform);
            Part("PieIzq", new Vector3(-0.1f, -0.25f, 0), creature.transform);

            for (int i = 1; i <= 3; i++)
            {
                // Platform i sits at (-3 + 3(i-1), -3 + 4(i-1)): (-3,-3), then (0,1), then (3,5).
                // The first one is under the creature at x -3.
                GameObject platform = Obj("Plataforma" + i, new Vector3(-3 + 3 * (i - 1), -3 + 4 * (i - 1), 0));
                Add<plataformamueve>(platform);
                Collider<SphereCollider>(platform, 1);
            }
            Add<pajarovuela>(Obj("Pajaro1", new Vector3(4, 6, 0)));
            Add<pajarovuela>(Obj("Pajaro2", new Vector3(-6.5f, 3, 0)));
        }
    }
}
