/*
 * Checks the shop in the ActionCheck scene: building the item rows, buying with points, wearing
 * and taking off items, and closing the shop. Items are addressed by their row index, which is
 * both the button name pressed and the index used in the assertions. Ownership is kept in
 * PlayerPrefs integers, and one key can hold several items, so buying one item must keep the
 * values already there. Points start at 88888888 unless a test sets them first.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace GameTests
{
    public class ShopTests : Play
    {
        /// <summary>
        /// Re-fetched on every use, so each assertion reads the current Interface object.
        /// </summary>
        static Interface Room { get { return Get<Interface>("Interface"); } }
        static string Message { get { return Get<Text>("Mensaje").text; } }

        [Fact]
        public void StartMakesOneRowAnItemWithBuyOrSetAndStoresThePoints()
        {
            PlayerPrefs.SetInt("Gafas", 2);
            Start("ActionCheck");
            GameObject[] rows = Engine.LiveObjects().Where(g => g.name == "PTienda(Clone)").ToArray();
            // 21 clones are built from the PTienda template, 144 units apart, so row 20 sits 2880
            // below the template, which is then hidden.
            Assert.Equal(21, rows.Length);
            Assert.Equal(-144f * 20, rows[20].transform.localPosition.y - Find("PTienda").transform.localPosition.y, 2);
            Assert.Equal("Motorcycle suit", rows[12].transform.Find("Text").GetComponent<Text>().text);
            Assert.Equal("25000", rows[12].transform.Find("TxtPrize").GetComponent<Text>().text);
            Assert.Equal("Buy", rows[0].transform.Find("0").GetComponentInChildren<Text>().text);
            // Gafas set to 2 marks item 1 as owned: its button reads Set on black, while item 0
            // still reads Buy.
            Assert.Equal("Set", rows[1].transform.Find("1").GetComponentInChildren<Text>().text);
            Assert.Equal(Color.black, rows[1].transform.Find("1").GetComponent<Image>().color);
            Assert.False(Find("PTienda").activeSelf);
            Assert.Equal("88888888", Get<Text>("PuntosTotales").text);
            Assert.Equal(88888888, PlayerPrefs.GetInt("puntos"));
            // Building the rows must not create a PlayerPrefs key under this spelling.
            Assert.False(PlayerPrefs.HasKey("Motorciclesuit"));
        }

        [Fact]
        public void BuyingTakesThePriceOwnsTheItemAndKeepsOtherBits()
        {
            EnterMainRoom("press PulsaBotonTienda true", "press 0", "press 2", "press 12");
            // The three prices add up to 30000, taken from 88888888. The shown total must match
            // the stored one.
            Assert.Equal(88888888 - 3000 - 2000 - 25000, PlayerPrefs.GetInt("puntos"));
            // Gafas ends at 5 after items 0 and 2 are bought: each purchase adds its own value
            // without clearing the other.
            Assert.Equal(5, PlayerPrefs.GetInt("Gafas"));
            Assert.Equal(1, PlayerPrefs.GetInt("Motorcyclesuit"));
            Assert.Equal("Set", TextOf("12"));
            Assert.Equal((88888888 - 30000).ToString(), Get<Text>("PuntosTotales").text);
        }

        [Fact]
        public void TooFewPointsOrAnItemAlreadyOwnedTakeNothing()
        {
            PlayerPrefs.SetInt("puntos", 500);
            EnterMainRoom("press PulsaBotonTienda true", "press 0");
            // Item 0 costs 3000, so 500 points are 2500 short, and the message shows that
            // shortfall.
            Assert.Equal(" need 2500", Message);
            Assert.Equal("Buy", TextOf("0"));
            PlayerPrefs.SetInt("puntos", 5000);
            PlayerPrefs.SetInt("Gafas", 1);
            // With enough points but Gafas already marking item 0 as owned, the buy is refused and
            // no points are taken.
            Host.Run("press 0");
            Assert.Equal(" you got it", Message);
            Assert.Equal(5000, PlayerPrefs.GetInt("puntos"));
        }

        [Fact]
        public void SetButtonsWearAndTakeOffAndRedressHerAtOnce()
        {
            // The first press buys item 1 and the second wears it, storing 2 in GafaActual. A
            // third press takes it off and stores 0.
            EnterMainRoom("press PulsaBotonTienda true", "press 1", "press 1");
            Assert.Equal(2, PlayerPrefs.GetInt("GafaActual"));
            Assert.True(Room.Gafas[1].activeSelf);
            Host.Run("press 1");
            Assert.Equal(0, PlayerPrefs.GetInt("GafaActual"));
            Assert.False(Room.Gafas[1].activeSelf);
            // Each item is pressed twice, once to buy and once to wear. A further press of 15
            // takes the dragon off again, leaving it stored as 1.
            Host.Run("press 7", "press 7", "press 15", "press 15");
            Assert.Equal(3, PlayerPrefs.GetInt("Mascara"));
            Assert.True(Room.Mascara.activeSelf && Room.dragon.activeSelf);
            Host.Run("press 15");
            Assert.Equal(1, PlayerPrefs.GetInt("dragon"));
            Host.Run("press 9", "press 9", "press 11", "press 11");
            Assert.Equal(3, PlayerPrefs.GetInt("Swimsuit"));
            // With the swimsuit worn, only objects 7, 11 and 12 out of 17 are active. Taking it
            // off brings back Jeans and objects 0 to 2.
            Assert.Equal(new[] { 7, 11, 12 }, Enumerable.Range(0, 17).Where(i => Room.Objetos[i].activeSelf));
            Host.Run("press 11");
            Assert.Equal(1, PlayerPrefs.GetInt("Swimsuit"));
            Assert.Equal(1, PlayerPrefs.GetInt("Jeans"));
            Assert.Equal(new[] { 0, 1, 2 }, Enumerable.Range(0, 17).Where(i => Room.Objetos[i].activeSelf));
        }

        [Fact]
        public void OpeningOrClosingTheShopRedressesHerAndEscapeClosesIt()
        {
            EnterMainRoom("press PulsaBotonTienda true");
            Assert.True(Interface.TiendaVisible);
            // Set while the shop is open, so the gatito shown after Escape proves she is redressed
            // when the shop closes.
            PlayerPrefs.SetInt("gatito", 3);
            Host.Run("key Escape");
            Assert.False(Interface.TiendaVisible || Find("PanelTienda").activeSelf);
            Assert.True(Room.gatito.activeSelf);
            Assert.Equal("ActionCheck", Application.loadedLevelName);
        }
    }
}
