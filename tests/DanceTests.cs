/*
 * Scenario tests for the two dance scenes, musical and salabailechica, driven by messages to the
 * dancer (OnCallMusicPlay, NewEvent, onSacaBola), by button presses and by waits. They check the
 * music, spawned BotonPulsa clones, the CartelPuntos score, the Animator's face layer, lights and
 * confetti, and that leaving returns to ActionCheck.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace GameTests
{
    public class DanceTests : Play
    {
        static string Points { get { return Get<Text>("CartelPuntos").text; } }

        [Fact]
        public void MusicWaitsForThePlayCueAndEachBeatSpawnsAButton()
        {
            Start("musical");
            Assert.False(Get<AudioSource>("unitychan").isPlaying);
            // NewEvent 3 and onSacaBola 4 follow the play cue, and the test expects one BotonPulsa
            // clone per beat message, two in all.
            Host.Run("send unitychan OnCallMusicPlay play", "send unitychan NewEvent 3", "send unitychan onSacaBola 4");
            Assert.True(Get<AudioSource>("unitychan").isPlaying);
            Assert.Equal(2, Engine.LiveObjects().Count(g => g.name == "BotonPulsa(Clone)"));
        }

        [Fact]
        public void PressedButtonsScoreAndFlashMissesCostTwoButNotBelowZero()
        {
            Start("musical", "send unitychan NewEvent 1", "press BotonPulsa(Clone)");
            Assert.Equal("1", Points);
            // A hit flashes luz to intensity 6, and 0.16 s later it is expected back at 1.5.
            Assert.Equal(6f, Get<Light>("luz").intensity);
            Host.Run("wait 0.16");
            Assert.Equal(1.5f, Get<Light>("luz").intensity);
            // Worked score: 1 after the first hit, two more hits make 3, and a miss takes two back
            // to 1; the next miss would give -1, so the score is expected to stop at 0.
            Host.Run("press BotonPulsa(Clone)", "press BotonPulsa(Clone)", "send Interface BotonPerdido");
            Assert.Equal("1", Points);
            Host.Run("send Interface BotonPerdido");
            Assert.Equal("0", Points);
        }

        [Fact]
        public void TheStopCueSavesThePointsShowsTheEndAndStopsTheMusic()
        {
            // Two hits in this run add to the 10 already saved, so the stop cue must leave 12
            // under puntos.
            PlayerPrefs.SetInt("puntos", 10);
            Start("musical", "send unitychan OnCallMusicPlay play", "send unitychan NewEvent 1", "press BotonPulsa(Clone)", "press BotonPulsa(Clone)");
            Assert.False(Find("Mensajefin").activeSelf);
            Host.Run("send unitychan OnCallMusicPlay stop");
            Assert.Equal(12, PlayerPrefs.GetInt("puntos"));
            Assert.True(Find("Mensajefin").activeSelf);
            Assert.False(Get<AudioSource>("unitychan").isPlaying);
            Host.Run("key Escape");
            Assert.Equal("ActionCheck", Application.loadedLevelName);
        }

        [Fact]
        public void FacesPlayOnTheFaceLayerAndFadeBack()
        {
            // After 1.7 s the chewing face is on layer 1 at full weight, and half a second later
            // the weight has begun to drop.
            Start("musical", "send unitychan Mastica", "wait 1.7");
            Animator anim = Get<Animator>("unitychan");
            Assert.Equal("face_9", anim.State(1));
            Assert.Equal(1f, anim.GetLayerWeight(1));
            Host.Run("wait 0.5");
            Assert.True(anim.GetLayerWeight(1) < 1f);
            // Siguiente steps through face_0 to face_9 and wraps. Two steps from face_9 give
            // face_0 then face_1, eight more reach face_9, and one more wraps to face_0.
            Host.Run("send unitychan Siguiente", "send unitychan Siguiente");
            Assert.Equal("face_1", anim.State(1));
            for (int i = 0; i < 8; i++) Host.Run("send unitychan Siguiente");
            Assert.Equal("face_9", anim.State(1));
            Host.Run("send unitychan Siguiente");
            Assert.Equal("face_0", anim.State(1));
            Host.Run("send unitychan Enfadada", "send unitychan Siguiente");
            Assert.Equal("face_0", anim.State(1));
            Host.Run("send unitychan Escucha");
            Assert.Equal("eye_close@unitychan", anim.State(1));
            Host.Run("send unitychan AbreBocaCome");
            Assert.Equal("face_1", anim.State(1));
            Host.Run("wait 1");
            Assert.True(anim.GetLayerWeight(1) < 0.1f);
            Host.Run("send unitychan Reposo");
            Assert.Equal("face_9", anim.State(1));
        }

        [Fact]
        public void TheShowDancesPlaysLightsAndEnds()
        {
            // Before any cue, the body layer plays baila and the face layer plays Parpadea.
            Start("intro", "load salabailechica", "wait 5");
            Assert.Equal("baila", Get<Animator>("chica").State(0));
            Assert.Equal("Parpadea", Get<Animator>("chica").State(1));
            Host.Run("send chica OnCallMusicPlay play");
            Assert.True(Get<AudioSource>("Musica").isPlaying && Get<Visualizer>("Luces").enabled && Get<MeshRenderer>("Luces").enabled);
            Host.Run("send chica NewEvent");
            Assert.Equal("Sonrie", Get<Animator>("chica").State(1));
            Host.Run("send chica OnCallMusicPlay stop");
            Assert.False(Get<AudioSource>("Musica").isPlaying);
            Assert.True(Get<IdleChanger>("chica").enabled && Find("BotonVolver").activeSelf);
            // After the stop cue, NewEvent and onSacaBola are expected to change nothing, so the
            // face stays on Sonrie.
            Host.Run("wait 1.1", "send chica NewEvent", "send chica onSacaBola 1");
            Assert.Equal("Sonrie", Get<Animator>("chica").State(1));
            Host.Run("press BotonVolver");
            Assert.True(Printed("ad: ShowInterstitial"));
            Assert.Equal("ActionCheck", Application.loadedLevelName);
        }

        [Fact]
        public void BeatsColourTheSpotlightByThreesAndConfettiOnlyFrom58To62()
        {
            // Beats 57, 58 and 62 leave remainders 0, 1 and 2 when divided by three and give red,
            // blue and green. After beat 63 and 0.16 s, the confetti count is 60 and the spotlight
            // rests pale at intensity 1.
            Start("salabailechica", "send chica onSacaBola 57");
            Light spot = Get<Light>("Foco");
            Assert.Equal(Color.red, spot.color);
            Assert.Equal(2f, spot.intensity);
            Assert.Equal("Mueveboca", Get<Animator>("chica").State(1));
            Host.Run("send chica onSacaBola 58");
            Assert.Equal(Color.blue, spot.color);
            Host.Run("send chica onSacaBola 62");
            Assert.Equal(Color.green, spot.color);
            Host.Run("send chica onSacaBola 63", "wait 0.16");
            Assert.Equal(60, Get<ParticleSystem>("Confeti").emitted);
            Assert.Equal(new Color(1, 0.8f, 0.8f), spot.color);
            Assert.Equal(1f, spot.intensity);
            Host.Run("key Escape");
            Assert.Equal("ActionCheck", Application.loadedLevelName);
        }
    }
}
