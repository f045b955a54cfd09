/*
 * Drives the kitchen, bedroom and camera scenes through scripted input strings and checks the
 * results on screen, in PlayerPrefs, in printed sounds and in the loaded level. Each test seeds
 * PlayerPrefs before calling Start, so the scene reads those values when it starts. Later steps go
 * through Host.Run on the same running scene, so every assertion sees the state left by the steps
 * before it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace GameTests
{
    public class RoomsTests : Play
    {
        /// <summary>
        /// Food names used both as on-screen text object names and as PlayerPrefs keys for each
        /// food's count.
        /// </summary>
        static readonly string[] Foods = { "Leche", "Galletas", "Crema", "Donuts", "Cake", "Burguer", "Sandwich" };

        [Fact]
        public void KitchenStartShowsCoinsFoodMusicAndOneOfEachFood()
        {
            PlayerPrefs.SetInt("puntos", 1000);
            PlayerPrefs.SetInt("Comida", 40);
            PlayerPrefs.SetInt("Musica", 1);
            Start("cocina");
            Assert.Equal("1000", Get<Text>("MonedasInfo").text);
            Assert.Equal("40", Get<Text>("ComidaInfo").text);
            Assert.False(Get<AudioSource>("Musica").mute);
            // Each food count shows 1 on a fresh start. The buying test relies on that when it
            // expects 2 after one purchase.
            Assert.All(Foods, f => Assert.Equal("1", TextOf(f)));
        }

        [Fact]
        public void BuyingFoodCostsItsPriceAndARefusedBuyTakesNothing()
        {
            // The seven prices add up to 2250, so buying exactly one of each should leave 0
            // points.
            PlayerPrefs.SetInt("puntos", 100 + 250 + 300 + 300 + 350 + 500 + 450);
            Start("cocina", "press CompraLeche", "press CompraGalletas", "press CompraCrema", "press CompraDonuts", "press CompraCake", "press CompraBurguer", "press CompraSandw");
            Assert.Equal(0, PlayerPrefs.GetInt("puntos"));
            Assert.All(Foods, f => Assert.Equal(2, PlayerPrefs.GetInt(f)));
            // Seven successful buys give seven CompraOk sounds, one per button.
            Assert.Equal(7, Count("sound: CompraOk on Interface"));
            // With 0 points left, another Leche buy must fail, play CompraFail and change neither
            // the count nor the points.
            Host.Run("press CompraLeche");
            Assert.True(Printed("sound: CompraFail on Interface"));
            Assert.Equal(2, PlayerPrefs.GetInt("Leche"));
            Assert.Equal(0, PlayerPrefs.GetInt("puntos"));
        }

        [Fact]
        public void DraggingTheTrayCentresAFoodThatFeedsHerWhenTapped()
        {
            PlayerPrefs.SetInt("Comida", 50);
            PlayerPrefs.SetInt("Estado", 95);
            // A 240-pixel horizontal drag over 0.2 seconds should leave Cake near the centre, at x
            // about -0.15.
            Start("cocina", "drag 500 300 740 300 0.2");
            Assert.Equal(-0.15f, Find("Cake").transform.position.x, 2);
            Host.Run("tap Cake");
            // Layer 1 of the animator plays Abreboca as soon as the food is tapped. The feeding
            // effects are checked only after the 0.3 second wait.
            Assert.Equal("Abreboca", Get<Animator>("chicacocina").State(1));
            Host.Run("wait 0.3");
            // Comida goes from 50 to 85 and Estado from 95 to 100, and the one Cake is used up.
            Assert.Equal(85, interfacecocina.Comida);
            Assert.Equal("85", Get<Text>("ComidaInfo").text);
            Assert.Equal(100, PlayerPrefs.GetInt("Estado"));
            Assert.Equal(0, PlayerPrefs.GetInt("Cake"));
            // The eaten food is pushed back in z and its canvas hidden. After 1.5 seconds it
            // returns to z 0 with its canvas shown again.
            Assert.True(Find("Cake").transform.position.z > 1);
            Assert.False(Find("Cake").GetComponentInChildren<Canvas>().enabled);
            Host.Run("wait 1.5");
            Assert.Equal(0f, Find("Cake").transform.position.z, 3);
            Assert.True(Find("Cake").GetComponentInChildren<Canvas>().enabled);
        }

        [Fact]
        public void AFullGirlRefusesFoodAndTheFoodTextVibrates()
        {
            // Comida at 100 counts as full, so the tap plays NoJambre, the food text vibrates and
            // Leche stays at 1.
            PlayerPrefs.SetInt("Comida", 100);
            Start("cocina", "tap Leche");
            Assert.True(Printed("sound: NoJambre on Leche"));
            Assert.Equal("JUMP01", Get<Animator>("chicacocina").State(0));
            Assert.True(Get<botonvibra>("ComidaInfo").enabled);
            Assert.Equal(1, PlayerPrefs.GetInt("Leche"));
        }

        [Fact]
        public void LeavingTheKitchenSavesFood()
        {
            Start("cocina", "tap Leche", "key Escape");
            // Escape writes the in-scene Comida value to PlayerPrefs before returning to
            // ActionCheck.
            Assert.Equal(10, PlayerPrefs.GetInt("Comida"));
            Assert.Equal("ActionCheck", Application.loadedLevelName);
        }

        [Fact]
        public void BedroomSleepRisesToAtMost100AndIsSavedOnLeaving()
        {
            PlayerPrefs.SetInt("Suenio", 95);
            PlayerPrefs.SetInt("dragon", 3);
            // After 4 seconds Suenio has gone from 95 to 98. The next 3 seconds must stop it at
            // 100, not above.
            Start("habitacion", "wait 4");
            Assert.Equal("98", Get<Text>("dormir").text);
            Assert.Equal("Duerme", Get<Animator>("Chica").State(0));
            // A dragon value of 3 makes the dragon object appear in the bedroom.
            Assert.True(Find("dragon").activeSelf);
            Host.Run("wait 3");
            Assert.Equal("100", Get<Text>("dormir").text);
            Host.Run("press BotonSalir");
            Assert.Equal(100, PlayerPrefs.GetInt("Suenio"));
            Assert.Equal("ActionCheck", Application.loadedLevelName);
        }

        [Fact]
        public void CameraRoomShowsTheCameraSwitchesMirrorsRotatesAndStops()
        {
            Start("realidad");
            Material plane = Get<Renderer>("PlanoFondo").material;
            var webcam = (WebCamTexture)plane.mainTexture;
            Assert.True(webcam.isPlaying && Find("BtnCamara").activeSelf);
            // The first switch picks Camera 1 and mirrors the plane (x scale -1). A second switch
            // returns to Camera 0 with x scale 1.
            Host.Run("press BtnCamara");
            Assert.Equal("Camera 1", webcam.deviceName);
            Assert.Equal(-1f, Find("PlanoFondo").transform.localScale.x);
            Host.Run("press BtnCamara", "press Rota");
            Assert.Equal("Camera 0", webcam.deviceName);
            Assert.Equal(1f, Find("PlanoFondo").transform.localScale.x);
            // One press of Rota should rotate the texture by 90 degrees about z.
            Assert.Equal(90f, plane.GetMatrix("_TextureRotation").rotation.eulerAngles.z, 2);
            // The mirror texture on espejo's material should be 400 wide and have read pixels from
            // the feed.
            var mirror = (Texture2D)Get<espejo>("Main Camera").Mat.mainTexture;
            Assert.True(mirror.width == 400 && mirror.pixelsRead > 0);
            Host.Run("key Escape");
            Assert.False(webcam.isPlaying);
            Assert.Equal("ActionCheck", Application.loadedLevelName);
        }

        [Fact]
        public void WithOneCameraTheSwitchButtonHides()
        {
            // With a single camera listed, the switch button is hidden on start.
            WebCamTexture.Cameras = new[] { "Camera 0" };
            Start("realidad");
            Assert.False(Find("BtnCamara").activeSelf);
        }
    }
}
