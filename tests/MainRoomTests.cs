/*
 * Tests the main room scene "ActionCheck" through the Play harness. Tests either store PlayerPrefs
 * and call Start directly, or enter through EnterMainRoom with scripted presses, taps, drags and
 * keys. They then read the Interface component, animator states, camera values, printed lines and
 * saved prefs. Several tests move to "intro" or a mini-game and back, so they also check what is
 * written to PlayerPrefs before a scene change and what the next scene shows.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

namespace GameTests
{
    public class MainRoomTests : Play
    {
        static Interface Room { get { return Get<Interface>("Interface"); } }
        static bool Shown(string name) { return Find(name).activeSelf; }

        [Fact]
        public void FirstStartIntroducesHerselfAndLaterStartsGreetAgain()
        {
            EnterMainRoom("wait 1");
            // Only the spoken lines are kept, in order. A first start must say exactly the
            // greeting, the microphone hint and the default name split over two lines.
            string[] said = Engine.Printed.Where(l => l.StartsWith("say: ")).ToArray();
            Assert.Equal(new[] { "say: Hello! I am so happy to see you.", "say: Press the microphone and talk to me.", "say: Your name is", "say: Ana" }, said);
            // Reloading the room in the same test counts as a later start, which must use the
            // returning greeting instead.
            Host.Run("load ActionCheck", "wait 1");
            Assert.True(Printed("say: Hello again! I missed you."));
        }

        [Fact]
        public void StartRestoresLooksNeedsAndClothesFromPrefs()
        {
            // Each key selects an index that the assertions read back. TipoPeloCorto 1 shows only
            // the second wig, Fondo 2 only the third landscape, GafaActual 3 the third glasses,
            // and Swimsuit 3 only Objetos[14] of the 17 outfit pieces.
            foreach (var (key, value) in new[] { ("ColorPiel", 1), ("tatoo", 3), ("Estado", 40), ("Suenio", 30), ("Comida", 20), ("Pelo", 2), ("Ojos", 3),
                ("TipoPeloCorto", 1), ("Fondo", 2), ("Musica", 1), ("Gafas", 5), ("GafaActual", 3), ("Swimsuit", 3), ("dragon", 3) })
                PlayerPrefs.SetInt(key, value);
            PlayerPrefs.SetString("Nombre", "Eva");
            Start("ActionCheck", "wait 0.1");
            Interface room = Room;
            Assert.Equal(room.ColorPiel[1], room.Piel.color);
            Assert.Same(room.TexturasPiel[1], room.Piel.mainTexture);
            Assert.Same(room.ColorPelo[2], room.Pelo.mainTexture);
            Assert.Same(room.ColorIzq[3], room.OjoIzq.mainTexture);
            Assert.Equal("Eva", room.Nombre.text);
            Assert.Equal(new[] { false, true, false, false }, room.Pelucas.Select(p => p.activeSelf));
            Assert.Equal(new[] { false, false, true }, room.PaisajesObj.Select(p => p.activeSelf));
            Assert.True(Get<AudioSource>("MusicaFondo").isPlaying && !Get<AudioSource>("MusicaFondo").mute);
            Assert.Equal(new[] { false, false, true }, room.Gafas.Select(g => g.activeSelf));
            Assert.Equal(new[] { 14 }, Enumerable.Range(0, 17).Where(i => room.Objetos[i].activeSelf));
            Assert.True(Shown("dragon") && !Shown("gatito"));
            // The need buttons show Estado, Comida and Suenio as percentages: 40, 20 and 30.
            Assert.Equal(new[] { "40%", "20%", "30%" }, new[] { "BtnEstado", "BtnComida", "BtnSuenyo" }.Select(TextOf));
        }

        [Fact]
        public void DressingUpChangesSkinHairEyesBackgroundAndPose()
        {
            // One eye press moves the eyes from index 0 to 1. After it the camera narrows to 13
            // degrees and within a second rises to about 1.85.
            EnterMainRoom("press CambiaPiel 2", "press PulsaBotonPelo", "press CambiaColorPelo 3", "press PulsaBotonOjos");
            Interface room = Room;
            Assert.Equal(room.ColorPiel[2], room.Piel.color);
            Assert.Same(room.ColorPelo[3], room.Pelo.mainTexture);
            Assert.Equal("WAIT02", Get<Animator>("unitychan").State(0));
            Assert.Same(room.ColorIzq[1], room.OjoIzq.mainTexture);
            Assert.Equal(13, Camera.main.fieldOfView);
            Host.Run("wait 1");
            Assert.InRange(Camera.main.transform.position.y, 1.85f, 1.86f);
            // Three landscape presses wrap back to index 0, so the landscapes cycle through three
            // entries. One press gives index 1, as the escape test saves.
            Host.Run("press PulsaBotonPaisaje", "press PulsaBotonPaisaje", "press PulsaBotonPaisaje");
            Assert.True(room.PaisajesObj[0].activeSelf && !room.PaisajesObj[1].activeSelf);
            Assert.Equal(40, Camera.main.fieldOfView);
            Host.Run("press PulsaBotonPoses", "press PulsaBotonAnima", "press PulsaBotonGestos");
            Animator chan = Get<Animator>("unitychan");
            Assert.True(chan.GetBool("Next"));
            Assert.Equal("pose_1", chan.State(0));
            Assert.Equal("face_0", chan.State(1));
            // A 100 pixel horizontal drag turns her to 200 degrees. That is the same 2 degrees per
            // pixel as the 10 pixels giving 20 degrees in the two-finger test.
            Host.Run("drag 500 900 600 900 0.1");
            Assert.Equal(200f, Find("Xica").transform.eulerAngles.y, 1);
            Assert.Equal(75f, Camera.main.fieldOfView, 1);
        }

        [Fact]
        public void TheSecondFingerTurnsAndZoomsAfterTheFirstLifts()
        {
            EnterMainRoom();
            Vector2 at = new Vector2(500, 900);
            // Finger 0 stays still while finger 1 begins. The next frame lists only finger 1, so
            // the turn and zoom must come from the second finger alone.
            Input.touches = new[] { new Touch { fingerId = 0, position = at, phase = TouchPhase.Stationary }, new Touch { fingerId = 1, position = at, phase = TouchPhase.Began } };
            Host.Wait(0.02f);
            Input.touches = new[] { new Touch { fingerId = 1, position = at, deltaPosition = new Vector2(10, 0), phase = TouchPhase.Moved } };
            Host.Wait(0.02f);
            Assert.Equal(20f, Find("Xica").transform.eulerAngles.y, 1);
            Assert.Equal(60f, Camera.main.fieldOfView, 1);
        }

        [Fact]
        public void HairButtonsShowTheWigAfterTheirsAndSaveIt()
        {
            // Each style button stores its own TipoPeloCorto code. Bangs stores 4 and hides every
            // wig; elf stores 0 and shows wig 0.
            EnterMainRoom("press PulsaBotonPeloCorto", "press BtnPeloCorto");
            Assert.Equal(new[] { false, true, false, false }, Room.Pelucas.Select(p => p.activeSelf));
            Host.Run("press BtnPeloFlequillo");
            Assert.DoesNotContain(Room.Pelucas, p => p.activeSelf);
            Assert.Equal(4, PlayerPrefs.GetInt("TipoPeloCorto"));
            Host.Run("press BtnPeloElfo");
            Assert.True(Room.Pelucas[0].activeSelf);
            Assert.Equal(0, PlayerPrefs.GetInt("TipoPeloCorto"));
        }

        [Fact]
        public void GlassesAndHatsStayHiddenUntilBought()
        {
            EnterMainRoom();
            Assert.DoesNotContain(Room.Gafas.Concat(Room.Sombreros), g => g.activeSelf);
        }

        [Fact]
        public void HairPanelsCloseAndHerTapsComeBack()
        {
            EnterMainRoom("press PulsaBotonPelo", "tap chicacompleta");
            // While the hair panel is open, a tap on her body is not logged. Closing both panels
            // brings the tap log back.
            Assert.False(Printed("log: chicacompleta"));
            Host.Run("press CierraColores", "press PulsaBotonPeloCorto", "press CierraPelos", "tap chicacompleta");
            Assert.False(Shown("PanelColores") || Shown("panelPelos"));
            Assert.True(Printed("log: chicacompleta"));
        }

        [Fact]
        public void PaidNoAdsHidesTheStoreButtons()
        {
            // The purchase is marked paid before it is made, so buying noads succeeds. Afterwards
            // the room has no PulsaNoAds button and PulsaCompraPx is hidden.
            Store.PayNextPurchase();
            Start("intro", "press BtnTienda", "buy noads", "press CierraTienda", "press BtnJugar", "wait 1", "press PulsaNoAds");
            Assert.True(Printed("host: no button PulsaNoAds"));
            Assert.False(Find("PulsaCompraPx").activeInHierarchy);
        }

        [Fact]
        public void AnOutfitWornShowsItsOwnPieces()
        {
            PlayerPrefs.SetInt("Motorcyclesuit", 3);
            Start("ActionCheck");
            // Motorcyclesuit 3 shows outfit pieces 8, 9 and 11 and no others.
            Assert.Equal(new[] { 8, 9, 11 }, Enumerable.Range(0, 17).Where(i => Room.Objetos[i].activeSelf));
        }

        [Fact]
        public void EscapeSavesAllAndGoesBackToTheMenuWhileSheRunsOff()
        {
            EnterMainRoom("press PulsaBotonPelo", "press CambiaColorPelo 4", "press PulsaBotonOjos", "press PulsaBotonPaisaje",
                "press PulsaBotonPeloCorto", "press BtnPeloMedio", "key Escape", "wait 0.5");
            // Half a second after Escape she faces 270 degrees, is running and has moved to
            // negative x. The menu loads only after another 0.6 s.
            Assert.Equal(270f, Find("Xica").transform.eulerAngles.y, 1);
            Assert.Equal("RUN", Get<Animator>("unitychan").State(0));
            Assert.True(Find("Xica").transform.position.x < 0);
            Host.Run("wait 0.6");
            Assert.Equal("intro", Application.loadedLevelName);
            // The saved values trace the presses: hair colour 4, eyes 1, one landscape step to 1
            // and medium hair 3. The untouched needs keep 60, 61 and 63.
            Assert.Equal(new[] { 4, 1, 1, 3, 60, 61, 63 }, new[] { "Pelo", "Ojos", "Fondo", "TipoPeloCorto", "Estado", "Suenio", "Comida" }.Select(PlayerPrefs.GetInt));
        }

        [Fact]
        public void EachGameButtonSavesHidesTheBannerAndLoadsItsScene()
        {
            EnterMainRoom();
            var games = new[] { ("CargaNivel", "Locomotion"), ("CargaNivelMemory", "juegoparejas"), ("CargaNivelMusical", "musical"), ("CargaNivelDuerme", "habitacion"),
                ("CargaNivelCome", "cocina"), ("CargaNivelRealidad", "realidad"), ("CargaNivelJump", "Jumpgame"), ("CargaNivelDance", "salabailechica"),
                ("CargaNivelPlataforma", "plataforma"), ("CargaNivelConecta", "conectatres") };
            foreach (var (button, scene) in games)
            {
                // The room is reloaded before each button, so every press starts from the same
                // state. 1.1 s is allowed for the scene change.
                Host.Run("load ActionCheck", "press PulsaJuegos", "press " + button, "wait 1.1");
                Assert.Equal(scene, Application.loadedLevelName);
            }
            // Over the whole run the interstitial line must be printed exactly ten times.
            Assert.Equal(9, Count("ad: ShowInterstitial") - 1);
        }

        [Fact]
        public void TheConnectGameLoadsWithNoAdController()
        {
            // Starts straight in the room rather than through EnterMainRoom, and must still reach
            // the conectatres scene.
            Start("ActionCheck", "press PulsaJuegos", "press CargaNivelConecta", "wait 1.1");
            Assert.Equal("conectatres", Application.loadedLevelName);
        }

        [Fact]
        public void NoAdsAndPointsButtonsOpenTheStoreInTheMenu()
        {
            // Both purchase buttons lead back to "intro" with the store panel already open.
            EnterMainRoom("press PulsaNoAds", "wait 1.1");
            Assert.Equal("intro", Application.loadedLevelName);
            Assert.True(Find("PanelTienda").activeSelf);
            Host.Run("press BtnJugar", "wait 1", "press PulsaCompraPx", "wait 1.1");
            Assert.True(Find("PanelTienda").activeSelf);
        }

        [Fact]
        public void RateGamesPanelAndScreenshot()
        {
            EnterMainRoom("press RateApp", "press PulsaJuegos");
            Assert.True(Printed("open: market://details?id=com.syradex.xicamanga"));
            Assert.True(Shown("PanelJuegos"));
            Host.Run("press PulsaJuegos");
            Assert.False(Shown("PanelJuegos"));
            Host.Run("press TakeHiResShot");
            // The button canvas is hidden while the screenshot is taken and shown again after 2.2
            // s.
            Assert.False(Shown("CanvasBotones"));
            Host.Run("wait 2.2");
            Assert.True(Shown("CanvasBotones"));
            // Single throws unless exactly one screen_*.png exists in persistentDataPath, so a
            // leftover screenshot fails the test. That file's path must then have been opened.
            string shot = Directory.GetFiles(Application.persistentDataPath, "screen_*.png").Single();
            Assert.True(Printed("open: " + shot));
        }
    }
}
