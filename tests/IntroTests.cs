using UnityEngine;
using Xunit;

namespace GameTests
{
    public class IntroTests : Play
    {
        [Fact]
        public void PlaySavesNameSoundAndMusicThenLoadsTheMainRoom()
        {
            Start("intro", "toggle tSonido on", "toggle tMusica on", "type Nombretx Ana", "press BtnJugar", "wait 1");
            Assert.Equal("Ana", PlayerPrefs.GetString("Nombre"));
            Assert.Equal(1, PlayerPrefs.GetInt("Sonido"));
            Assert.Equal(1, PlayerPrefs.GetInt("Musica"));
            Assert.Equal("ActionCheck", Application.loadedLevelName);
        }
    }
}
