/*
 * Tests the matching pairs game "juegoparejas". Cards Ficha1 to Ficha20 are matched by the texture
 * object their Plane child shows. The private fields Girado on each ficha and PuntosPartida on the
 * gamemanager are read by reflection to see face state and match score. Pairs() is recomputed
 * after each start so taps follow that game's deal, and the tests then check sounds, score, saved
 * level and points.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace GameTests
{
    public class MemoryTests : Play
    {
        static Texture Face(int card) { return Find("Ficha" + card).transform.Find("Plane").GetComponent<Renderer>().material.mainTexture; }

        /// <summary>The cards paired by face, as lists of two card numbers.</summary>
        static int[][] Pairs()
        {
            // GroupBy keeps keys in order of first appearance and elements in source order. So
            // Pairs()[0] holds card 1, and each pair lists its lower number first.
            return Enumerable.Range(1, 20).GroupBy(Face).Select(g => g.ToArray()).ToArray();
        }

        static bool FaceUp(int card)
        {
            // The field is looked up by name. If Girado is renamed, GetField returns null and the
            // call throws at run time.
            return (bool)typeof(ficha).GetField("Girado", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Get<ficha>("Ficha" + card));
        }

        static int Score { get { return (int)typeof(gamemanager).GetField("PuntosPartida", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Get<gamemanager>("GameManager")); } }

        [Fact]
        public void StartDealsEachFaceToTwoCardsFaceDownAndShowsTheLevel()
        {
            PlayerPrefs.SetInt("Nivel", 3);
            Start("juegoparejas", "wait 1");
            int[][] pairs = Pairs();
            Assert.Equal(10, pairs.Length);
            // Every face appears on exactly two cards, one odd-numbered and one even-numbered.
            Assert.All(pairs, p => Assert.True(p.Length == 2 && p[0] % 2 != p[1] % 2));
            Assert.Equal(Quaternion.Euler(0, 180, 180), Find("Ficha7").transform.localRotation);
            Assert.Contains("label: Level 3", GUI.Shown);
            Assert.Contains("label: 0 - 0", GUI.Shown);
            Assert.Contains("label: 1", GUI.Shown);
        }

        [Fact]
        public void APairStaysUpLockedAndScoresTen()
        {
            Start("juegoparejas");
            int[] pair = Pairs()[0];
            Host.Run("tap Ficha" + pair[0], "tap Ficha" + pair[1]);
            Assert.True(Printed("sound: SPareja on GameManager"));
            // A matching pair scores 10, so ten pairs make 100.
            Assert.Equal(10, Score);
            Host.Run("tap Ficha" + pair[0], "wait 2");
            Assert.True(FaceUp(pair[0]) && FaceUp(pair[1]));
        }

        [Fact]
        public void DifferentFacesTurnBackAfterAWhileOrAtTheNextTapForAPoint()
        {
            Start("juegoparejas");
            int[][] pairs = Pairs();
            Host.Run("tap Ficha" + pairs[0][0], "tap Ficha" + pairs[1][0]);
            Assert.True(Printed("sound: SError on GameManager"));
            Assert.Equal("DAMAGED00", Get<Animator>("Gato").State(0));
            Host.Run("wait 1.6");
            Assert.False(FaceUp(pairs[0][0]) || FaceUp(pairs[1][0]));
            Assert.Equal(0, Score);
            // The match brings the score to 10, and the next mismatch costs one point, giving 9.
            // Tapping a third card turns the two wrong cards back at once.
            Host.Run("tap Ficha" + pairs[2][0], "tap Ficha" + pairs[2][1], "tap Ficha" + pairs[0][0], "tap Ficha" + pairs[1][0], "tap Ficha" + pairs[3][0]);
            Assert.Equal(9, Score);
            Assert.False(FaceUp(pairs[0][0]) || FaceUp(pairs[1][0]));
            Assert.True(FaceUp(pairs[3][0]));
        }

        [Fact]
        public void ASecondTapOnAnOpenCardNeitherScoresNorTurnsIt()
        {
            // Tapping an open card again is ignored, and the card is still up after 2 s.
            Start("juegoparejas", "tap Ficha3", "wait 0.1", "tap Ficha3", "wait 2");
            Assert.False(Printed("log: Pareja"));
            Assert.Equal(0, Score);
            Assert.True(FaceUp(3));
        }

        [Fact]
        public void TappingTheTableDoesNothing()
        {
            Start("juegoparejas", "tapat 540 960");
            // Only lines after the command echo are checked, so sounds from the scene start do not
            // count.
            Assert.DoesNotContain(Engine.Printed.SkipWhile(l => l != "> tapat 540 960"), l => l.StartsWith("sound:"));
        }

        [Fact]
        public void TheTenthPairWinsLevelAndPointsWithATimeBonusAndEndsTheGame()
        {
            PlayerPrefs.SetInt("puntos", 1000);
            Start("juegoparejas", "wait 28.5");
            // Cards are tapped in pair order, so all ten pairs match with no mistakes.
            foreach (int[] pair in Pairs()) Host.Run("tap Ficha" + pair[0], "tap Ficha" + pair[1]);
            Assert.Equal(2, PlayerPrefs.GetInt("Nivel"));
            // The stored level becomes 2. Points add 100 for the pairs plus a time bonus of 150
            // after about 28.5 s, and the end screen shows 250, the same sum.
            Assert.Equal(1000 + 100 + 150, PlayerPrefs.GetInt("puntos"));
            Assert.True(Printed("sound: SGanada on GameManager"));
            Host.Run("wait 1");
            Assert.True(Find("Ficha1").transform.position.y > 1);
            Assert.True(Get<GUITexture>("Fundido").color.a > 0.6f);
            Assert.Contains("label: Score 250", GUI.Shown);
            Host.Run("gui Play", "wait 0.6");
            Assert.Equal(0, Score);
            Assert.Equal("juegoparejas", Application.loadedLevelName);
        }

        [Fact]
        public void TheBonusIsNeverNegative()
        {
            Start("juegoparejas", "wait 181");
            foreach (int[] pair in Pairs()) Host.Run("tap Ficha" + pair[0], "tap Ficha" + pair[1]);
            // After 181 s only the 100 pair points are stored, so the time bonus is zero rather
            // than subtracted.
            Assert.Equal(100, PlayerPrefs.GetInt("puntos"));
        }

        [Fact]
        public void EscapeShowsTheEndScreenAndASecondEscapeLeaves()
        {
            Start("juegoparejas", "key Escape", "wait 0.1");
            Assert.Contains("button: Exit", GUI.Shown);
            // A second Escape on the end screen leaves for the room, and the Exit button does the
            // same.
            Host.Run("key Escape");
            Assert.Equal("ActionCheck", Application.loadedLevelName);
            Host.Run("load juegoparejas", "key Escape", "gui Exit");
            Assert.Equal("ActionCheck", Application.loadedLevelName);
        }
    }
}
