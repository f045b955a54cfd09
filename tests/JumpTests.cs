/*
 * Drives the jumping creature scene "Jumpgame" through the Play harness. Each test stores
 * PlayerPrefs, starts the scene with scripted commands, and then checks named objects, printed
 * lines and animator states. StartWithGenes stores one fixed set of looks so the geometry checks
 * can expect exact numbers. Later steps go through Host.Run or Host.Wait, so a known amount of
 * time passes between checks.
 */
using UnityEngine;
using Xunit;

namespace GameTests
{
    public class JumpTests : Play
    {
        static Transform Part(string name) { return Find(name).transform; }

        /// <summary>
        /// Every gene key is written before Start, because all these tests set prefs before the
        /// scene loads. The actions are passed to Start unchanged.
        /// </summary>
        void StartWithGenes(params string[] actions)
        {
            // Colours are kept as strings in the "RGBA(r, g, b, a)" form that Color.ToString
            // produces. The eyes are pure green and the skin is (1, 0.5, 0.25, 1), matching the
            // colour assertions below.
            PlayerPrefs.SetString("ColorOjo", "RGBA(0.000, 1.000, 0.000, 1.000)");
            PlayerPrefs.SetString("ColorPiel", "RGBA(1.000, 0.500, 0.250, 1.000)");
            // The expected sizes line up with these values. Aspecto 110 gives a body width of 4.4,
            // which is 1.1 times the resting height of about 4 seen in the breathing test. TamOjos
            // 90 pairs with an eye height scale of 0.9.
            foreach (var (key, value) in new[] { ("SepOjos", 20), ("TamOjos", 90), ("Aspecto", 110), ("Forma", 2), ("Piel", 3), ("Boca", 1) })
                PlayerPrefs.SetInt(key, value);
            Start("Jumpgame", actions);
        }

        [Fact]
        public void SavedGenesSetMeshSkinMouthColoursEyesAndWidth()
        {
            StartWithGenes();
            var looks = Get<animabixojuego>("Bixo");
            var skin = Get<SkinnedMeshRenderer>("Bixo");
            // Forma 2, Piel 3 and Boca 1 pick those indices from the animabixojuego arrays.
            // Assert.Same requires the very same asset object, not an equal copy.
            Assert.Same(looks.Aspectos[2], skin.sharedMesh);
            Assert.Same(looks.Pieles[3], skin.material.mainTexture);
            Assert.Same(looks.Bocas[1], Get<Renderer>("Boca").material.mainTexture);
            Assert.Equal(Color.green, Get<Renderer>("OjoIzq").material.color);
            // The foot carries the skin colour, not the eye colour.
            Assert.Equal(new Color(1, 0.5f, 0.25f, 1), Get<Renderer>("PieIzq").material.color);
            Assert.Equal(0.12f, Part("OjoDer").localPosition.x, 4);
            Assert.Equal(-0.12f, Part("OjoIzq").localPosition.x, 4);
            Assert.Equal(0.9f, Part("OjoIzq").localScale.y, 4);
            Assert.Equal(4.4f, Part("Bixo").localScale.x, 4);
            // The mouth width 0.99 equals 0.9 times 1.1, the same factors seen in the eye height
            // and the body width.
            Assert.Equal(0.99f, Part("Boca").localScale.x, 4);
        }

        [Fact]
        public void WithNoSavedColoursTheLooksAreStillSetInWhite()
        {
            // Only the mesh gene is stored, so both colour keys are absent. The mesh must still be
            // chosen while the foot falls back to white.
            PlayerPrefs.SetInt("Forma", 2);
            Start("Jumpgame");
            Assert.Same(Get<animabixojuego>("Bixo").Aspectos[2], Get<SkinnedMeshRenderer>("Bixo").sharedMesh);
            Assert.Equal(Color.white, Get<Renderer>("PieIzq").material.color);
        }

        [Fact]
        public void ItBreathesBlinksFlapsAndWatchesThePointer()
        {
            StartWithGenes();
            Assert.True(Find("ParpadoDer").activeSelf);
            // low starts above and high below the body scale, so the first sample replaces both.
            // 100 waits of 0.02 s sample two seconds of breathing.
            float low = 10, high = 0;
            for (int i = 0; i < 100; i++)
            {
                Host.Run("wait 0.02");
                low = System.Math.Min(low, Part("Bixo").localScale.y);
                high = System.Math.Max(high, Part("Bixo").localScale.y);
            }
            // The height must swing both ways around 4, from about 3.98 to about 4.025, so a fixed
            // scale fails.
            Assert.True(low < 3.99f && low > 3.97f && high > 4.02f && high < 4.03f);
            // The eyelid is shown at start, hidden two seconds later and shown again 3.02 s after
            // that, which pins the blink timing.
            Assert.False(Find("ParpadoDer").activeSelf);
            Host.Run("wait 3.02");
            Assert.True(Find("ParpadoDer").activeSelf);
            Host.Run("send Bixo AletaUp");
            // localEulerAngles reports 0 to 360, so a raised fin reads 300 rather than -60.
            Assert.Equal(300f, Part("AletaDer").localEulerAngles.x, 1);
            Host.Run("send Bixo AletaDn");
            Assert.Equal(Quaternion.identity, Part("AletaDer").localRotation);
            Host.Run("wait 5");
            Assert.NotEqual(Quaternion.identity, Part("AletaDer").localRotation);
            Quaternion eye = Part("OjoDer").localRotation;
            // A short tap must not turn the eye, whereas the held pointer in the next test does.
            Host.Run("tapat 100 1800 0.1");
            Assert.Equal(eye, Part("OjoDer").localRotation);
        }

        [Fact]
        public void EyesFollowTheHeldPointer()
        {
            StartWithGenes();
            Quaternion eye = Part("OjoDer").localRotation;
            Input.SetPointer(new Vector3(100, 1800, 0), TouchPhase.Began);
            Host.Wait(0.1f);
            Assert.NotEqual(eye, Part("OjoDer").localRotation);
        }

        [Fact]
        public void TakingOffClimbsAndStopsAllElse()
        {
            StartWithGenes("send Bixo Despegar");
            float y = Part("Bixo").position.y, scale = Part("Bixo").localScale.y;
            Host.Run("wait 1");
            Assert.True(Part("Bixo").position.y > y + 10);
            // During take-off the breathing scale stays frozen while the body climbs more than ten
            // units in one second.
            Assert.Equal(scale, Part("Bixo").localScale.y);
        }

        [Fact]
        public void LandingOnAPlatformJumpsAndTheFallOpensTheFins()
        {
            StartWithGenes("wait 0.5");
            Assert.True(Printed("log: Plataforma1") && Printed("sound: Salta on Bixo"));
            Assert.Equal("SaltaGame", Get<Animator>("Bixo").State(0));
            Assert.True(Get<Rigidbody>("Bixo").velocity.y > 0);
            Host.Run("wait 1.5");
            Assert.True(Printed("log: Abre aleta..."));
            Assert.Equal("Aterriza", Get<Animator>("Bixo").State(0));
            // Tapping mid-air must not start a second jump, so the Salta sound count stays at one.
            Host.Run("tap Bixo");
            Assert.Equal(1, Count("sound: Salta on Bixo"));
        }

        [Fact]
        public void TiltMovesItSidewaysWithinSix()
        {
            StartWithGenes("tilt 1", "wait 0.5");
            // A tilt of 1 for half a second puts x at -0.4. The side limits of +6 and -6 are
            // compared with no tolerance.
            Assert.Equal(-0.4f, Part("Bixo").position.x, 2);
            Host.Run("wait 1.5");
            Assert.Equal(6f, Part("Bixo").position.x);
            Host.Run("tilt -1", "wait 5");
            Assert.Equal(-6f, Part("Bixo").position.x);
        }

        [Fact]
        public void PlatformsSwingAndBirdsFlyOff()
        {
            StartWithGenes();
            float min = 0, max = 0;
            // 400 steps of 0.02 s cover eight seconds. Since min and max start at 0, the platform
            // must swing to just past 3 on both sides.
            for (int i = 0; i < 400; i++)
            {
                Host.Run("wait 0.02");
                float dx = Part("Plataforma2").position.x;
                min = System.Math.Min(min, dx);
                max = System.Math.Max(max, dx);
            }
            Assert.True(max > 3 && max < 3.1f && min < -3 && min > -3.1f);
            Assert.Null(GameHost.Host.Find("Pajaro1"));
            Assert.Null(GameHost.Host.Find("Pajaro2"));
        }
    }
}
