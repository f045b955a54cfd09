/*
 * Scenario tests for the chat entry screen and the plataforma map. Each test starts a scene with
 * Start and optional command strings, goes on with Host.Run, then checks PlayerPrefs, which
 * objects are active, the loaded level and the lines printed through Engine.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

namespace GameTests
{
    public class ChatAndMapTests : Play
    {
        [Fact]
        public void ChatEntryShowsTheSavedNicknameAndEntersWithTheNewOne()
        {
            PlayerPrefs.SetString("nombre", "Lola");
            Start("chatmain");
            Assert.Equal("Lola", Get<InputField>("nick").text);
            Host.Run("type nick Mia", "press BtnEntraChat");
            Assert.Equal("Mia", PlayerPrefs.GetString("nombre"));
            Assert.True(Find("Chat").activeSelf && Find("Loading").activeSelf);
            Assert.False(Find("Panel").activeSelf);
        }

        [Fact]
        public void MapLogsPubliOnceAfterFourSeconds()
        {
            // 3.9 s is just under the four-second mark, so no Publi line is printed yet; after 5
            // more seconds Count must find exactly one, so the log may not repeat.
            Start("plataforma", "wait 3.9");
            Assert.False(Printed("log: Publi"));
            Host.Run("wait 5");
            Assert.Equal(1, Count("log: Publi"));
        }

        [Fact]
        public void EscapeIsIgnoredWhileTheRulesShowThenLeavesWithTheAd()
        {
            Start("intro", "load plataforma", "key Escape");
            Assert.Equal("plataforma", Application.loadedLevelName);
            Host.Run("press CierraRule", "key Escape");
            Assert.True(Printed("ad: ShowInterstitial"));
            Assert.Equal("ActionCheck", Application.loadedLevelName);
        }

        [Fact]
        public void ReturnButtonDarkensAndGoesBack()
        {
            // Lets the noads purchase below succeed and turn ads off, so leaving by Retorno must
            // print no interstitial.
            Store.PayNextPurchase();
            Start("intro", "press BtnTienda", "buy noads", "load plataforma", "press CierraRule", "press Retorno");
            Assert.False(Printed("ad: ShowInterstitial"));
            Assert.Equal("ActionCheck", Application.loadedLevelName);
        }
    }
}
