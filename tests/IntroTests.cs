/*
 * Scenario tests for the intro menu: starting with the saved name, sound and music, the option and
 * store panels and how Escape closes them, link buttons, purchases that stay unpaid unless
 * Store.PayNextPurchase is called first, and the ad controller across scene loads. Results are
 * read from PlayerPrefs, active objects, the loaded level and lines printed through Engine.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

namespace GameTests
{
    public class IntroTests : Play
    {
        [Fact]
        public void PlaySavesNameSoundAndMusicThenLoadsTheMainRoom()
        {
            // 0.04 s after Play the scene is still loading, so the loading text and a bar already
            // grown past zero can be seen; one more second finishes the load.
            Start("intro", "toggle tSonido on", "toggle tMusica on", "type Nombretx Ana", "press BtnJugar", "wait 0.04");
            Assert.StartsWith("Loading: ", Get<Text>("TextoCarga").text);
            Assert.True(Find("Barra").transform.localScale.x > 0);
            Host.Run("wait 1");
            Assert.Equal("Ana", PlayerPrefs.GetString("Nombre"));
            Assert.Equal(1, PlayerPrefs.GetInt("Sonido"));
            Assert.Equal(1, PlayerPrefs.GetInt("Musica"));
            Assert.Equal("ActionCheck", Application.loadedLevelName);
        }

        [Fact]
        public void StartShowsTheSavedChoicesAndOpensTheStoreWhenAsked()
        {
            PlayerPrefs.SetString("Nombre", "Eva");
            PlayerPrefs.SetInt("Sonido", 1);
            PlayerPrefs.SetInt("Musica", 1);
            PlayerPrefs.SetInt("AbreTienda", 1);
            // The saved AbreTienda flag opens the store on start and is expected to be reset to 0,
            // so the store opens only once.
            Start("intro", "wait 2.1");
            Assert.Equal("Eva", Get<InputField>("Nombretx").text);
            Assert.True(Get<Toggle>("tSonido").isOn && Get<AudioSource>("menuini").enabled);
            Assert.True(Get<Toggle>("tMusica").isOn && !Get<AudioSource>("MusicaFondo").mute);
            Assert.True(Find("PanelTienda").activeSelf);
            Assert.Equal(0, PlayerPrefs.GetInt("AbreTienda"));
            Assert.True(Printed("sound: musica on MusicaFondo"));
            // The caret object that the input field creates is expected to use the default UI
            // material.
            Assert.Same(Graphic.defaultGraphicMaterial, Get<CanvasRenderer>("Nombretx Input Caret").material);
        }

        [Fact]
        public void PanelsDarkenTheScreenAndMusicToggleMutes()
        {
            Start("intro", "press BtnOpciones", "wait 2");
            // The darkening panel reaches 0.75 alpha, checked to two decimals. Once closed, it is
            // inactive and its alpha is back at 0.2.
            Assert.Equal(0.75f, Get<Image>("PanelOscuro").color.a, 2);
            Host.Run("press CierraOpciones", "toggle tMusica off");
            Assert.False(Find("PanelOscuro").activeSelf);
            Assert.Equal(0.2f, Get<Image>("PanelOscuro").color.a, 3);
            Assert.True(Get<AudioSource>("MusicaFondo").mute);
        }

        [Fact]
        public void EscapeClosesOptionsThenStoreThenQuits()
        {
            Start("intro", "press BtnTienda", "press BtnOpciones", "key Escape");
            Assert.False(Find("PanelOpciones").activeSelf);
            Assert.True(Find("PanelTienda").activeSelf);
            Host.Run("key Escape");
            // With options closed, the second Escape closes the store and does not quit; only the
            // third, with no panel open, quits.
            Assert.False(Find("PanelTienda").activeSelf || Engine.HasQuit);
            Host.Run("key Escape");
            Assert.True(Engine.HasQuit);
        }

        [Fact]
        public void LinkButtonsOpenTheirAddresses()
        {
            Start("intro", "press BtnFacebook", "press BtnTwitter", "press BtnYoutube", "press BtnMasJuegos", "press BtnRate", "press BtnDescargaOtraApp");
            Assert.Equal(new[] { "https://www.facebook.com/examplegamepage", "https://twitter.com/drabevel", "https://www.youtube.com/watch?v=EXAMPLEVIDEO",
                "https://play.google.com/store/apps/dev?id=0000000000000000000", "market://details?id=com.drabevel.chicavirtual2", "market://details?id=com.drabevel.boxhelix" },
                Engine.Printed.Where(l => l.StartsWith("open: ")).Select(l => l.Substring(6)));
        }

        [Fact]
        public void ChatAndConnectThreeShowTheAdAndLoadTheirScenes()
        {
            Start("intro", "press BtnChat");
            Assert.True(Printed("ad: ShowInterstitial"));
            Assert.Equal("chatmain", Application.loadedLevelName);
            Host.Run("load intro", "press BtnConectatres");
            Assert.Equal("conectatres", Application.loadedLevelName);
        }

        [Fact]
        public void AdsOffReachNoAdCall()
        {
            Store.PayNextPurchase();
            // Ads are bought off first, so neither a banner nor an interstitial may be printed on
            // the way to the chat.
            Start("intro", "press BtnTienda", "buy noads", "press CierraTienda", "wait 1.5", "press BtnChat");
            Assert.DoesNotContain(Engine.Printed, l => l == "ad: ShowAd banner" || l == "ad: ShowInterstitial");
            Assert.Equal("chatmain", Application.loadedLevelName);
        }

        [Fact]
        public void StorePurchasesAreUnpaidUnlessATestPays()
        {
            Start("intro", "press BtnTienda", "buy 50000px", "buy noads");
            // Without PayNextPurchase both buys are declined, so no points are added and
            // MuestraPubli stays 1.
            Assert.True(Printed("log: PaymentDeclined"));
            Assert.Equal(0, PlayerPrefs.GetInt("puntos"));
            Assert.Equal(1, PlayerPrefs.GetInt("MuestraPubli"));
            Store.PayNextPurchase();
            Host.Run("buy 50000px");
            Store.PayNextPurchase();
            Host.Run("buy noads");
            Assert.Equal(70000, PlayerPrefs.GetInt("puntos"));
            Assert.Equal(0, PlayerPrefs.GetInt("MuestraPubli"));
        }

        [Fact]
        public void SendNeitherPaysNorStopsOnAWrongCall()
        {
            // Purchase-done messages sent straight to menuini must grant nothing. CompraFallo,
            // sent with a parameter count it does not accept, is expected to log a
            // TargetParameterCountException while the script still goes on to open the store.
            Start("intro", "send menuini CompraPxRealizada", "send menuini CompraNoAdsRealizada", "send menuini CompraFallo 50000px", "press BtnTienda");
            Assert.Equal(0, PlayerPrefs.GetInt("puntos"));
            Assert.Equal(1, PlayerPrefs.GetInt("MuestraPubli"));
            Assert.Contains(Engine.Printed, l => l.StartsWith("error: TargetParameterCountException in menuini.CompraFallo"));
            Assert.True(Find("PanelTienda").activeSelf);
        }

        [Fact]
        public void AdControllerSurvivesLoadsAndFollowsTheSdkEvents()
        {
            Start("intro", "load intro");
            // Loading intro again must leave a single Menu and initialise the ad SDK once. The
            // displayed and hidden interstitial events pause and resume time, and the preload
            // count is expected to reach two.
            Assert.Single(Object.FindObjectsOfType(typeof(Menu)));
            Assert.Equal(1, Count("ad: InitializeSdk"));
            Host.Run("send publicidadadmob onAppLovinEventReceived DISPLAYEDINTER");
            Assert.Equal(0f, Time.timeScale);
            Host.Run("send publicidadadmob onAppLovinEventReceived HIDDENINTER");
            Assert.Equal(1f, Time.timeScale);
            Assert.Equal(2, Count("ad: PreloadInterstitial"));
        }
    }
}
