/*
 * Tests the pet scene "criatura". StartWithGenes stores the looks, and tests add needs, birth time
 * or sickness in PlayerPrefs before starting the scene with scripted taps or presses. They then
 * read the bixoprincipal component, its coat texture, need buttons, animators and saved prefs.
 * Pressing GrabaEnNube leaves updated values in PlayerPrefs and writes the server file that the
 * upload test reads back.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace GameTests
{
    public class PetTests : Play
    {
        static bixoprincipal Pet { get { return Get<bixoprincipal>("criatura"); } }
        /// <summary>
        /// The coat is the texture of the pet mesh's second material, which switches among clean,
        /// dirty and sick.
        /// </summary>
        static Texture Coat { get { return Pet.Meshgato.materials[1].mainTexture; } }

        void StartWithGenes(params string[] actions)
        {
            // Forma 1 and Piel 2 select the mesh and texture by index, and Aspecto 110 gives the
            // 1.1 body width checked later.
            foreach (var (key, value) in new[] { ("SepOjos", 20), ("TamOjos", 95), ("Aspecto", 110), ("Forma", 1), ("Piel", 2) })
                PlayerPrefs.SetInt(key, value);
            PlayerPrefs.SetString("ColorPiel", "RGBA(0.900, 0.800, 0.700, 1.000)");
            Start("criatura", actions);
        }

        [Fact]
        public void StartAppliesTheGenesNeedsAndAgeAndTheSleeperSleeps()
        {
            PlayerPrefs.SetInt("Comida", 45);
            // Food starts at the stored 45, and the other buttons show 60 mood, 62 bath and 61
            // sleep.
            StartWithGenes("wait 0.1");
            Assert.Same(Pet.Aspectos[1], Pet.Meshgato.sharedMesh);
            Assert.Same(Pet.Pieles[2], Pet.Meshgato.material.mainTexture);
            Assert.Equal(new Color(0.9f, 0.8f, 0.7f, 1), Pet.Meshgato.material.color);
            Assert.Equal(1.1f, Find("criatura").transform.localScale.x, 4);
            Assert.Equal(new[] { "60%", "45%", "62%", "61%" }, new[] { "BtnEstado", "BtnComida", "BtnBanyo", "BtnSuenyo" }.Select(TextOf));
            Assert.Equal("0", Get<Text>("DiasVidaInfo").text);
            Assert.True(PlayerPrefs.GetInt("Nacimiento") > 1700000000);
            Assert.True(Get<Animator>("criaturahabita").GetBool("Duerme"));
            Host.Run("wait 5");
            Assert.Equal("62", Get<Text>("SuenioHabita").text);
        }

        [Fact]
        public void TheAgeComesFromTheBirthAndADayAwayLeavesItHungryDirtyAndLessHappy()
        {
            // The birth time is five days and a minute before now while the stored age is 4. The
            // age label becomes 5, and mood, food and cleanliness land at 70, 50 and 19.
            PlayerPrefs.SetInt("Nacimiento", (int)System.DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 5 * 86400 - 60);
            foreach (var (key, value) in new[] { ("DiasVida", 4), ("Estado", 40), ("Comida", 95), ("Suciedad", 95) })
                PlayerPrefs.SetInt(key, value);
            StartWithGenes("tap criatura 0.1");
            Assert.Equal("5", Get<Text>("DiasVidaInfo").text);
            Assert.Equal(new[] { "70%", "50%", "19%" }, new[] { "BtnEstado", "BtnComida", "BtnBanyo" }.Select(TextOf));
        }

        [Fact]
        public void PettingCheersItCleansItAndReleasingRestoresIt()
        {
            PlayerPrefs.SetInt("Suciedad", 50);
            // One second of petting takes mood from 60 to 62, which is saved straight away. After
            // release the scale is back at 1.1, the particles are off and the climb flag is clear.
            StartWithGenes("tap criatura 1");
            Assert.Equal(62, PlayerPrefs.GetInt("Estado"));
            Assert.Equal("62%", TextOf("BtnEstado"));
            Assert.True(Printed("sound: RuidoToca on criatura"));
            Assert.Equal(1.1f, Find("criatura").transform.localScale.x, 4);
            Assert.False(Get<ParticleSystem>("Particulas").enableEmission);
            Assert.False(Get<Animator>("criatura").GetBool("Trepa"));
        }

        [Fact]
        public void TheUploadStoresThePetOnTheServer()
        {
            string stored = Path.Combine(ServerData, SystemInfo.deviceUniqueIdentifier + ".txt");
            // File.Delete does not throw for a missing file. Deleting first means the lines read
            // back come from this upload.
            File.Delete(stored);
            PlayerPrefs.SetInt("Suciedad", 50);
            StartWithGenes("tap criatura 1", "press GrabaEnNube");
            Assert.Equal(48, PlayerPrefs.GetInt("Suciedad"));
            Assert.True(Printed("log: Resultado de la consulta web: grabado"));
            // Assert.Subset takes the superset first, so every listed key=value pair must appear
            // among the file's lines, in any order.
            Assert.Subset(new HashSet<string>(File.ReadAllLines(stored)), new HashSet<string> { "estado=62", "suciedad=48", "comida=63", "aspecto=110", "forma=1" });
        }

        [Fact]
        public void ItJumpsWhenPettingReaches90AndLandsWhereItWas()
        {
            PlayerPrefs.SetInt("Estado", 88);
            // 1.1 s of petting takes mood from 88 to 90 and lifts the pet. Two seconds later it is
            // back at the origin and the landing sound has played.
            StartWithGenes("tap criatura 1.1");
            Assert.True(Find("criatura").transform.position.y > 0);
            Assert.Equal(90, PlayerPrefs.GetInt("Estado"));
            Host.Run("wait 2");
            Assert.Equal(Vector3.zero, Find("criatura").transform.position);
            Assert.True(Printed("sound: RuidoAterriza on criatura"));
        }

        [Fact]
        public void TouchingElsewhereTurnsItsHead()
        {
            StartWithGenes("tap Baul 0.1");
            Assert.Equal(Quaternion.identity, Find("criatura").transform.localRotation);
            // Holding the pointer over the chest for 0.04 s turns the pet, while the earlier short
            // tap left it unturned.
            Input.SetPointer(Camera.main.WorldToScreenPoint(Find("Baul").transform.position), TouchPhase.Began);
            Host.Wait(0.04f);
            Assert.NotEqual(Quaternion.identity, Find("criatura").transform.localRotation);
        }

        [Fact]
        public void NeedsDrainInTheTenthSecondAndADirtyPetLooksDirty()
        {
            PlayerPrefs.SetInt("Suciedad", 30);
            PlayerPrefs.SetInt("Estado", 50);
            // At 9.9 s, cleanliness 30 still shows the clean coat. By 11 s the drain has made it
            // dirty and taken mood from 50 to 49.
            StartWithGenes("wait 9.9");
            Assert.Same(Pet.textLimpio, Coat);
            Host.Run("wait 1.1");
            Assert.Same(Pet.textSucio, Coat);
            Host.Run("press GrabaEnNube");
            Assert.Equal(49, PlayerPrefs.GetInt("Estado"));
        }

        [Fact]
        public void BathsAddSicknessByGenesMedicineTakesFiftyAndMagicFillsAll()
        {
            PlayerPrefs.SetInt("Suciedad", 10);
            // With these genes, a full bath from 10 sets cleanliness to 100 and sickness to 2.
            // Medicine clears the sickness and magic fills all four needs.
            StartWithGenes("press BanioTotal");
            Assert.Equal(2, PlayerPrefs.GetInt("Enfermo"));
            Assert.Equal(100, PlayerPrefs.GetInt("Suciedad"));
            Assert.Same(Pet.textLimpio, Coat);
            Host.Run("press RecibeMedicina");
            Assert.Equal(0, PlayerPrefs.GetInt("Enfermo"));
            Host.Run("press RecibeMagia");
            Assert.All(new[] { "BtnEstado", "BtnComida", "BtnBanyo", "BtnSuenyo" }, b => Assert.Equal("100%", TextOf(b)));
        }

        [Fact]
        public void AFullySickPetLooksSickCannotJumpAndIsNotCheered()
        {
            PlayerPrefs.SetInt("Enfermo", 99);
            PlayerPrefs.SetInt("Estado", 50);
            // At sickness 99 the coat stays sick after the bath. The sent jump and 1.5 s of
            // petting neither lift the pet nor play the jump sound, and mood falls from 50 to 10.
            StartWithGenes("press BanioTotal");
            Assert.Same(Pet.textEnfermo, Coat);
            Host.Run("send criatura Salta", "tap criatura 1.5");
            Assert.Equal("10%", TextOf("BtnEstado"));
            Assert.Equal(0f, Find("criatura").transform.position.y);
            Assert.False(Printed("sound: RuidoSalta on criatura"));
            Assert.Equal(10, PlayerPrefs.GetInt("Estado"));
        }

        [Fact]
        public void CareAnimationsAndTheChestLid()
        {
            StartWithGenes("send criatura Mastica");
            Assert.Equal("A_eat", Get<Animator>("criatura").State(0));
            Host.Run("send criatura AbreBocaCome");
            Assert.Equal("Tumbadito", Get<Animator>("criatura").State(0));
            Host.Run("send criatura AnimaSalta");
            Assert.Equal("A_jump_idle", Get<Animator>("criatura").State(0));
            // The first chest tap opens the lid to about 300 degrees within a second and plays the
            // open sound. The second tap closes it to 310 and plays the close sound.
            Host.Run("tap Baul", "wait 1");
            Assert.True(Printed("sound: Ruidoabre on criatura"));
            Assert.InRange(Find("Tapa").transform.eulerAngles.x, 299f, 300f);
            Host.Run("tap Baul");
            Assert.Equal(310f, Find("Tapa").transform.eulerAngles.x, 2);
            Assert.True(Printed("sound: Ruidocierra on criatura"));
        }
    }
}
