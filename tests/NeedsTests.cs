/*
 * Covers the room's needs: mood, food and sleep. They live on Interface as floats and integers,
 * change through petting taps and a timed drain, and show as percentages on the need buttons. The
 * tests hold taps for set seconds, wait through drain and reminder periods, and read the resulting
 * numbers, button texts, spoken lines and animator layers. Unless a test stores a value, the
 * worked numbers start from 60 mood, 63 food and 61 sleep.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace GameTests
{
    public class NeedsTests : Play
    {
        static Interface Room { get { return Get<Interface>("Interface"); } }

        [Fact]
        public void PettingRaisesMoodShowsHeartsAndCostsFood()
        {
            // Four seconds on spine05 take mood from 60 to 60.8 and food from 63 to 62. The
            // integer mood stays 60, so the fraction is dropped, not rounded.
            EnterMainRoom("wait 0.5", "tap spine05 4");
            Assert.Equal(60.8f, Room.EstadoFlo, 1);
            Assert.Equal(60, Room.Estado);
            Assert.Equal(62, Room.Comida);
            // The hearts sit at the petted bone's height and have stopped emitting once the tap
            // ends.
            Assert.Equal(Find("spine05").transform.position.y, Find("Corazones").transform.position.y, 1);
            Assert.Equal("Sonrie", Get<Animator>("unitychan").State(1));
            Assert.False(Get<ParticleSystem>("Corazones").enableEmission);
            Assert.Equal("60%", TextOf("BtnEstado"));
        }

        [Fact]
        public void MoodOf99SaysRelaxOnceAndBecomes100()
        {
            PlayerPrefs.SetInt("Estado", 99);
            EnterMainRoom("tap spine05 1");
            // From 99, one second of petting reaches 100, and the relaxing line is said only once.
            Assert.Equal(1, Count("say: That is so relaxing. Thank you."));
            Assert.Equal(100, Room.Estado);
        }

        [Fact]
        public void TotoroJumpsWhenTappedThenFallsBackWithABumpAndRests()
        {
            EnterMainRoom("tap totoro");
            Assert.True(Get<Rigidbody>("totoro").velocity.y > 0);
            int bumps = Count("sound: golpe on totoro");
            Host.Run("wait 0.1");
            Assert.True(Find("totoro").transform.position.y > 0.5f);
            Host.Run("wait 1");
            // Landing plays exactly one more bump sound, and the toy rests at height 0.4.
            Assert.Equal(bumps + 1, Count("sound: golpe on totoro"));
            Assert.Equal(0.4f, Find("totoro").transform.position.y, 3);
        }

        [Fact]
        public void TappedDragonIsHurtThenRunsThenWaitsWithinReachOfTheNextTap()
        {
            PlayerPrefs.SetInt("dragon", 3);
            EnterMainRoom("wait 1", "tap dragon");
            // Hurt plays while it moves toward negative z. Run follows after 1.5 s and wait 1.5 s
            // later, and in wait a new tap hurts it again.
            Assert.True(Get<Rigidbody>("dragon").velocity.z < 0);
            Assert.True(Get<Animation>("dragon").IsPlaying("sj001_hurt"));
            Host.Run("wait 1.5");
            Assert.True(Get<Animation>("dragon").IsPlaying("sj001_run"));
            Host.Run("wait 1.5");
            Assert.True(Get<Animation>("dragon").IsPlaying("sj001_wait"));
            Host.Run("tap dragon");
            Assert.True(Get<Animation>("dragon").IsPlaying("sj001_hurt"));
        }

        [Fact]
        public void NeedsDropEvery20SecondsOnceAndAngerHerBelow20()
        {
            PlayerPrefs.SetInt("Estado", 20);
            // At 18.4 s no drain has happened. By 20.4 s one drain has taken mood from 20 to 19.5,
            // sleep from 61 to 60.8 and food from 63 to 62, and the sleep log line appears only
            // once.
            EnterMainRoom("wait 10", "tapat 10 10 0.1", "wait 8.3");
            Assert.Equal(20f, Room.EstadoFlo);
            Host.Run("wait 2");
            Assert.Equal(19.5f, Room.EstadoFlo, 3);
            Assert.Equal(60.8f, Room.SuenioF, 3);
            Assert.Equal(62, Room.Comida);
            Assert.Equal("face_0", Get<Animator>("unitychan").State(1));
            Assert.Equal(1, Engine.Printed.Count(l => l == "log: Suenio: 60.8"));
        }

        [Fact]
        public void StatusButtonVibratesAt30RisingAndShowsItsRingBelow20()
        {
            EnterMainRoom("send BtnEstado SetInfo 10", "wait 0.1");
            Assert.True(Get<controlboton>("BtnEstado").Aro.enabled);
            Host.Run("send BtnEstado SetInfo 30");
            // Rising from 10 to 30 plays the vibrate sound and enables botonvibra, which is off
            // again after 2.1 s. Two seconds later the percentage text is hidden too.
            Assert.True(Printed("sound: SonidoVibra on BtnEstado"));
            Assert.True(Get<botonvibra>("BtnEstado").enabled);
            Assert.Equal("30%", TextOf("BtnEstado"));
            Host.Run("wait 2.1");
            Assert.False(Get<botonvibra>("BtnEstado").enabled);
            Host.Run("wait 2");
            Assert.False(Find("BtnEstado").GetComponentInChildren<Text>().enabled);
        }

        [Fact]
        public void IdleRemindersFollowSleepThenFoodThenMood()
        {
            PlayerPrefs.SetInt("Suenio", 10);
            PlayerPrefs.SetInt("Comida", 10);
            PlayerPrefs.SetInt("Estado", 10);
            // With all three needs at 10, the sleep reminder wins. Raising sleep to 50 and
            // reloading gives the food reminder, and raising food then gives the petting request.
            EnterMainRoom("wait 20");
            Assert.True(Printed("say: I am sleepy. Let me go to bed."));
            PlayerPrefs.SetInt("Suenio", 50);
            Host.Run("load ActionCheck", "wait 20.1");
            Assert.True(Printed("say: I am hungry. Let us go to the kitchen."));
            PlayerPrefs.SetInt("Comida", 50);
            Host.Run("load ActionCheck", "wait 20.1");
            Assert.True(Printed("say: Pet me a little, please."));
        }

        [Fact]
        public void TapsOnTheGirlsAngerOrAnimateAndSheBlinksAndSways()
        {
            EnterMainRoom("tap unitychan", "tap chicacompleta", "wait 3");
            Assert.Equal("manga_1", Get<Animator>("chicamanga").State(0));
            Assert.Equal("parpadea_2", Get<Animator>("unitychan").State(1));
            // The spring bone force stays small but above zero.
            Assert.InRange(Get<UnityChan.SpringBone>("SpringBone").springForce.x, 0.0001f, 0.005f);
            Host.Run("press PulsaBotonPeloCorto", "tap chicacompleta");
            Assert.Equal("manga_1", Get<Animator>("chicamanga").State(0));
        }
    }
}
