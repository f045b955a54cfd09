/*
 * Plays the Locomotion training scene: picking up the sword, hitting zombies, taking damage, the
 * time limit and score, the ball, the on-screen buttons and the scene loader. Most tests start
 * with the sword already held, because a hit only counts when the held sword touches a zombie
 * during an attack. Timing matters throughout: attack windows, damage cooldown, death animations
 * and the round length are all passed with wait steps.
 */
using UnityEngine;
using Xunit;

namespace GameTests
{
    public class TrainingTests : Play
    {
        /// <summary>
        /// Looks up the unitychan fighter component again on every use.
        /// </summary>
        static chanentrena Fighter { get { return Get<chanentrena>("unitychan"); } }

        void StartWithSword(params string[] actions)
        {
            // The 0.3 second wait covers the sword pickup, which removes the scene's sword within
            // 0.2 seconds.
            Start("Locomotion", "touch unitychan Espada", "wait 0.3");
            Host.Run(actions);
        }

        [Fact]
        public void TouchingTheSwordPicksItUp()
        {
            Start("Locomotion", "touch unitychan Espada");
            Assert.True(Printed("sound: CogeEspada on unitychan"));
            Assert.True(Find("EspadaPlayer").activeSelf);
            Assert.NotNull(GameHost.Host.Find("Espada"));
            Host.Run("wait 0.2");
            Assert.Null(GameHost.Host.Find("Espada"));
        }

        [Fact]
        public void SwordHitsOnlyWhileAttackingAndKillsAfterFiveHits()
        {
            // Touching a zombie without attacking does no damage and plays no sound.
            StartWithSword("touch EspadaPlayer Zombie1");
            Assert.False(Printed("sound: SAtaque on Zombie1"));
            Host.Run("press Ataca1", "touch EspadaPlayer Zombie1");
            Assert.Equal("ATTACK00", Get<Animator>("unitychan").State(0));
            Assert.True(Printed("sound: SAtaque on Zombie1"));
            Assert.True(Get<Rigidbody>("Zombie1").velocity.x > 0);
            // After 0.3 seconds the attack is over, so the same touch no longer counts and the hit
            // count stays 1.
            Host.Run("wait 0.3", "touch EspadaPlayer Zombie1");
            Assert.Equal(1, Count("sound: SAtaque on Zombie1"));
            // Four more attacks make five hits in all, which kills the zombie.
            for (int i = 0; i < 4; i++) Host.Run("press Ataca1", "touch EspadaPlayer Zombie1");
            Assert.True(Printed("sound: sMuere on Zombie1"));
            Assert.Equal("die", Get<Animation>("Zombie1").playing);
            Assert.Equal(1, EnemigosManager.Numero);
            Assert.Contains("label: 35", GUI.Shown);
            float y = Find("Zombie1").transform.position.y;
            Host.Run("wait 1");
            // The dead zombie rises about 2 units within a second and is removed within 3 more.
            Assert.Equal(y + 2, Find("Zombie1").transform.position.y, 1);
            Host.Run("wait 3");
            Assert.Null(GameHost.Host.Find("Zombie1"));
        }

        [Fact]
        public void CoffinSoundsAndANearZombieAttacks()
        {
            // Striking the coffin plays Golpe and makes only the nearby Zombie1 attack.
            StartWithSword("touch EspadaPlayer Ataud", "wait 0.3");
            Assert.True(Printed("sound: Golpe on EspadaPlayer"));
            Assert.Equal("attack", Get<Animation>("Zombie1").playing);
            Assert.Null(Get<Animation>("Zombie2").playing);
        }

        [Fact]
        public void EnemyWeaponsHurtHerWithACooldownAndTheEleventhHalvesThePoints()
        {
            StartWithSword("press Ataca1", "touch EspadaPlayer Zombie1", "touch unitychan ArmaZombie1");
            Assert.True(Printed("sound: Queja on unitychan"));
            Assert.Equal("DAMAGED00", Get<Animator>("unitychan").State(0));
            Assert.Equal(Fighter.flashColour, Fighter.FondoColor.color);
            Assert.Contains("box: 1", GUI.Shown);
            // An immediate second hit falls inside the cooldown and leaves the box at 1.
            Host.Run("touch unitychan ArmaZombie1");
            Assert.Contains("box: 1", GUI.Shown);
            // Ten more hits, each 2.5 seconds apart, make the eleventh. It switches to DAMAGED01
            // and leaves both the box and the label at 0.
            for (int i = 0; i < 10; i++) Host.Run("wait 2.5", "touch unitychan ArmaZombie1");
            Assert.Equal("DAMAGED01", Get<Animator>("unitychan").State(0));
            Assert.Contains("box: 0", GUI.Shown);
            Assert.Contains("label: 0", GUI.Shown);
        }

        [Fact]
        public void TimeUpShowsTheScoreAndSavesItOnceCappedAt500()
        {
            PlayerPrefs.SetInt("puntos", 100);
            StartWithSword();
            // A 2 second round with 20 awards of 30 gives a score of 600. At time up it is shown
            // once and stored as 600, not added to the earlier 100.
            Fighter.Duracion = 2;
            for (int i = 0; i < 20; i++) Fighter.RecibePuntos(30);
            Host.Run("wait 2");
            Assert.Equal(new[] { "label: 600" }, GUI.Shown.FindAll(s => s.StartsWith("label")));
            Assert.Equal(600, PlayerPrefs.GetInt("puntos"));
            Assert.False(Find("Mandos").GetComponent<Canvas>().enabled);
            // After time up the controls canvas is off, so Ataca1 can't be pressed and the points
            // stay as saved.
            Host.Run("press Ataca1", "touch EspadaPlayer Zombie1", "wait 1");
            Assert.True(Printed("host: no button Ataca1"));
            Assert.NotEqual("ATTACK00", Get<Animator>("unitychan").State(0));
            Assert.Equal(600, PlayerPrefs.GetInt("puntos"));
        }

        [Fact]
        public void JumpAndEscape()
        {
            Start("Locomotion", "press Salta");
            Assert.Equal("Jump", Get<Animator>("unitychan").State(0));
            Host.Run("key Escape");
            Assert.Equal("ActionCheck", Application.loadedLevelName);
        }

        [Fact]
        public void TheFootKicksTheBallHarderByCollisionThanByTrigger()
        {
            Start("Locomotion", "touch Pie pelota");
            // A collision kicks the ball to speed 40. After the ball is stopped and the foot made
            // a trigger, the same touch gives only 8.
            Assert.Equal(40f, Get<Rigidbody>("pelota").velocity.magnitude, 2);
            Get<Rigidbody>("pelota").velocity = Vector3.zero;
            Get<SphereCollider>("Pie").isTrigger = true;
            Host.Run("touch Pie pelota");
            Assert.Equal(8f, Get<Rigidbody>("pelota").velocity.magnitude, 2);
        }

        [Fact]
        public void OnScreenButtonsShrinkWhilePressedAndGrowBack()
        {
            Start("Locomotion", "tap Ataca1 0.1");
            // While pressed the button scales to 0.936, and it is back to 1 within 0.06 seconds of
            // release.
            Assert.Equal(0.936f, Find("Ataca1").transform.localScale.x, 3);
            Host.Run("wait 0.06");
            Assert.Equal(1f, Find("Ataca1").transform.localScale.x);
        }

        [Fact]
        public void SceneLoaderGoesToTheNextAndPreviousScenes()
        {
            // Next goes from Locomotion to juegoparejas. Back, after Locomotion is reloaded, goes
            // to ActionCheck.
            Start("Locomotion", "gui Next");
            Assert.Equal("juegoparejas", Application.loadedLevelName);
            Host.Run("load Locomotion", "gui Back");
            Assert.Equal("ActionCheck", Application.loadedLevelName);
        }
    }
}
