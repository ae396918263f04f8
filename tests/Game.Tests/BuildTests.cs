/*
 * Exercises trap building end to end in the loaded scene. Each test plays and clears the opening
 * waves through PlayToStore, stocks traps straight into BuildingManager and places them from the
 * build wheel, then checks stock counts, statistics, kills, repairs or saving. Input is simulated
 * by key presses and runs of game time, so the order of the Press, Choose and Run calls decides
 * what the game sees frame by frame. Every test ends by asserting that the engine logged no
 * errors.
 */
using System.Linq;
using Invector;
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class BuildTests : SceneTest
    {
        /// <summary>
        /// Set by PlayToStore after the scene loads. Tests read the current wave and the
        /// remaining-enemy text from it.
        /// </summary>
        WaveController waves;
        static BuildTraps Build => Object.FindObjectOfType<BuildTraps>();
        /// <summary>
        /// First throws InvalidOperationException when no trap of that name exists, so a missing or
        /// destroyed trap fails the test here instead of yielding null.
        /// </summary>
        static HealthTrap Trap(string name) => Object.FindObjectsOfType<HealthTrap>().First(t => t.trapName == name);

        /// <summary>
        /// Reloading the scene gives each test a fresh state. Wave 1 starts by itself and each
        /// later wave needs N. So PlayToStore(2) presses N once and clears two waves, each after 4
        /// seconds of play.
        /// </summary>
        void PlayToStore(int lastWave)
        {
            SceneManager.LoadScene("Zombie Scene");
            waves = Object.FindObjectOfType<WaveController>();
            for (int wave = 1; wave <= lastWave; wave++)
            {
                if (wave > 1) Press(KeyCode.N);
                Run(4);
                ClearWave();
            }
        }

        /// <summary>
        /// Registers the trap with GameStatistics before adding count units of it to
        /// BuildingManager's stock.
        /// </summary>
        static void Stock(string trap, int count)
        {
            GameStatistics.instance.AddWeaponStatistics(trap);
            for (int i = 0; i < count; i++) BuildingManager.instance.AddBuilding(trap, 300, 3);
        }

        /// <summary>
        /// Placement follows the player, so the player is moved first. Build mode must already be
        /// on, and every caller turns it on with B.
        /// </summary>
        static void PlaceAt(string trap, Vector3 playerPosition)
        {
            Player.transform.position = playerPosition;
            Choose(trap + " Item");
            Press(KeyCode.Mouse0);
        }

        [Fact]
        public void BuildModeWheelShowsTheGhostAndPlacesTheChosenTrapFromStock()
        {
            PlayToStore(2);
            Stock("Turret", 2);
            Stock("Barricade", 1);
            Press(KeyCode.B);
            Assert.True(Build.building);
            // With no trap chosen from the wheel, a click places nothing.
            Press(KeyCode.Mouse0);
            Assert.Empty(Object.FindObjectsOfType<HealthTrap>());

            Choose("Turret Item");
            Assert.Equal("2", GameObject.Find("Building Amount").GetComponent<UnityEngine.UI.Text>().text);
            Assert.NotNull(GameObject.Find("Turret Ghost(Clone)"));
            Player.transform.position = new Vector3(5, 0, 10);
            // The ghost follows the player once a frame has run: with the player at (5,0,10), it
            // sits at (5,0,12).
            Run(0.1f);
            Assert.Equal(new Vector3(5, 0, 12), GameObject.Find("Turret Ghost(Clone)").transform.position);
            Press(KeyCode.Mouse1);
            Press(KeyCode.Mouse0);
            Assert.Equal(new Vector3(5, 0, 12), Trap("Turret").transform.position);
            Assert.Equal(337, Mathf.RoundToInt(Trap("Turret").transform.eulerAngles.y));
            Assert.Equal(1, (int)BuildingManager.instance.GetTrapByName("Turret").amount);
            Assert.Equal(5, (int)GameStatistics.instance.scoreBuilding);

            // While Tab is held, a click far left and a B press neither place a trap nor leave
            // build mode, as the asserts after releasing Tab show.
            Engine.Press(KeyCode.Tab);
            Run(0.2f);
            Engine.SetMousePosition(new Vector3(-500, 0, 0));
            Press(KeyCode.Mouse0);
            Press(KeyCode.B);
            Engine.Release(KeyCode.Tab);
            Run(0.5f);
            Assert.True(Build.building);
            Assert.Single(Object.FindObjectsOfType<Turret>());
            Press(KeyCode.N);
            PlaceAt("Turret", new Vector3(-5, 0, 10));
            // The second turret empties the stock, so the ghost is removed and the extra click
            // that follows places nothing.
            Assert.Equal(0, (int)BuildingManager.instance.GetTrapByName("Turret").amount);
            Assert.Null(GameObject.Find("Turret Ghost(Clone)"));
            Press(KeyCode.Mouse0);
            Assert.Equal(2, Object.FindObjectsOfType<Turret>().Length);
            Assert.Equal(2, Statistic("Turret").amount);

            Press(KeyCode.B);
            Assert.False(Build.building);
            Assert.False(GameObject.Find("Build Menu").GetComponent<OpenCircularMenu>().enabled);
            // The N press made in build mode leaves the wave number at 2.
            Assert.Equal(2, (int)waves.currentWave);
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void PlacedTrapsKillAndCountEnemiesInTheNextWave()
        {
            PlayToStore(2);
            // Stocks one of every trap name, so each placement below draws from its own stock.
            foreach (var name in Example.Scenes.trapNames) Stock(name, 1);
            Press(KeyCode.B);
            PlaceAt("Turret", new Vector3(0, 0, 0));
            PlaceAt("Zombie Grinder", new Vector3(20, 0, 0));
            PlaceAt("Flamethrower", new Vector3(-20, 0, 0));
            PlaceAt("Barricade", new Vector3(0, 0, -10));
            Press(KeyCode.B);
            // The flame goes on burning after its ray meets a collider that is no enemy.
            var barrel = Object.FindObjectOfType<Firegun>().towerTurret.transform;
            // A crate on the enemy layer, 1.5 up and 2 ahead of the flamethrower barrel, stands in
            // its way for half a second and is then destroyed. The flamethrower's kill checked
            // below shows the flame kept working.
            var crate = new GameObject("Crate");
            crate.AddComponent<BoxCollider>();
            crate.layer = Example.Scenes.EnemyLayer;
            crate.transform.position = barrel.position + Vector3.up * 1.5f + barrel.forward * 2;
            Run(0.5f);
            Object.Destroy(crate);
            Player.transform.position = new Vector3(0, 0, -40);
            Press(KeyCode.N);
            Run(8);
            var zombies = Alive();
            // The remaining count is read as shown. One grinder kill makes it left − 1, and three
            // kills make it left − 3.
            int left = int.Parse(waves.enemiesToEndWaveUI.text);
            // Zero chase speed keeps each zombie where it is put: zombie 0 by the turret, 1 by the
            // grinder and 2 by the flamethrower.
            foreach (var zombie in zombies) zombie.chaseSpeed = 0;
            zombies[0].transform.position = new Vector3(0, 0, 7);
            zombies[1].transform.position = new Vector3(20, 0, 2);
            zombies[2].transform.position = new Vector3(-20, 0, 4);
            Run(0.1f);
            // A destroyed Unity object converts to false, so this checks that the grinder's victim
            // was already removed after 0.1 seconds.
            Assert.False(zombies[1]);
            Assert.Equal((left - 1).ToString(), waves.enemiesToEndWaveUI.text);
            Run(6);
            Assert.True(zombies[0].isDead);
            Assert.True(zombies[2].isDead);
            Assert.Equal((left - 3).ToString(), waves.enemiesToEndWaveUI.text);
            foreach (var name in new[] { "Turret", "Zombie Grinder", "Flamethrower" })
                Assert.Equal(1, Statistic(name).zombieKilled);

            var last = Alive()[0];
            // Moved close to the barricade, the last zombie takes it as its target.
            last.transform.position = new Vector3(0, 0, -6.5f);
            Run(0.1f);
            Assert.Equal(Trap("Barricade").transform, last.target);
            Assert.Empty(Engine.errors);
        }

        // Places one trap at the origin, starts the next wave with the player far off and returns its enemies.
        v_AIController[] WaveAfterPlacing(string trap)
        {
            PlayToStore(2);
            Stock(trap, 1);
            Press(KeyCode.B);
            PlaceAt(trap, Vector3.zero);
            Press(KeyCode.B);
            Player.transform.position = new Vector3(0, 0, -40);
            Press(KeyCode.N);
            Run(8);
            return Alive();
        }

        [Fact]
        public void TheTurretKillsAnEnemyStandingBesideAFreshCorpse()
        {
            var zombies = WaveAfterPlacing("Turret");
            // Zombie 0 is killed outright, so its corpse lies just in front of the living zombie
            // 1. The turret must still kill zombie 1 and is credited with that one kill only.
            foreach (var zombie in zombies) zombie.chaseSpeed = 0;
            zombies[0].transform.position = new Vector3(0, 0, 5);
            zombies[1].transform.position = new Vector3(0, 0, 6);
            zombies[0].TakeDamage(new vDamage(1000));
            Run(8);
            Assert.True(zombies[1].isDead);
            Assert.Equal(1, Statistic("Turret").zombieKilled);
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void TheDeadlySpinnerCatchesAnEnemyWalkingIntoItAndIsCreditedTheKill()
        {
            var zombies = WaveAfterPlacing("Deadly Spinner");
            int left = int.Parse(waves.enemiesToEndWaveUI.text);
            // Only zombie 0 keeps its chase speed, and it walks from z 8 into the spinner placed
            // from the origin.
            foreach (var zombie in zombies.Skip(1)) zombie.chaseSpeed = 0;
            zombies[0].transform.position = new Vector3(0, 0, 8);
            int cash = PlayerData.instance.cash;
            Run(4);
            Assert.Equal(1, Statistic("Deadly Spinner").zombieKilled);
            Assert.Equal(zombies[0].scoreForKill, Statistic("Deadly Spinner").survivalScore);
            // After 9 more seconds the body is gone, the count has dropped by one and cash is 100
            // above its value before the kill.
            Run(9);
            Assert.False(zombies[0]);
            Assert.Equal((left - 1).ToString(), waves.enemiesToEndWaveUI.text);
            Assert.Equal(cash + 100, (int)PlayerData.instance.cash);
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void AcidAndElectricEnemiesDrawnToABarricadeWearItDownARepairRestoresItForCashAndItsBreakKillsThem()
        {
            PlayToStore(2);
            Stock("Barricade", 1);
            Press(KeyCode.B);
            PlaceAt("Barricade", Vector3.zero);
            Press(KeyCode.B);
            Run(1);
            var barricade = Trap("Barricade");
            // Enemy types 1 and 2 are spawned 1.5 in front of the barricade, in its own frame, and
            // made to attack. The barricade drops to 578 while the player keeps 100 health.
            foreach (int kind in new[] { 1, 2 })
            {
                var enemy = Object.Instantiate(waves.enemyTypes[kind].prefab, barricade.transform.TransformPoint(new Vector3(0, 0, 1.5f)), Quaternion.identity);
                Run(0.1f);
                Example.Scenes.EnemyAttack(enemy.GetComponent<v_AIController>());
                Run(1);
            }
            Assert.Equal(578f, barricade.currentHealth);
            Assert.Equal(100f, Player.GetComponent<vThirdPersonController>().currentHealth);

            // With repairs active and 100 cash, E restores the barricade from 578 to 600 for 3
            // cash.
            waves.ActivateRepairTraps(true);
            PlayerData.instance.cash = 100;
            Run(0.1f);
            Press(KeyCode.E);
            Assert.Equal(600f, barricade.currentHealth);
            Assert.Equal(97, (int)PlayerData.instance.cash);

            // At 10 health, the next acid attack breaks the barricade and leaves its debris. It
            // also kills both enemies and credits the barricade with 2 kills.
            barricade.currentHealth = 10;
            Run(1);
            Example.Scenes.EnemyAttack(Object.FindObjectOfType<AcidEnemy>().GetComponent<v_AIController>());
            Run(1);
            Assert.False(barricade);
            Assert.True(GameObject.Find("Barricade Debris").activeSelf);
            Assert.Empty(Object.FindObjectsOfType<v_AIController>());
            Assert.Equal(2, Statistic("Barricade").zombieKilled);
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void DamagedTrapIsRepairedForCashBetweenWavesAndBreaksAtZero()
        {
            PlayToStore(2);
            Stock("Turret", 1);
            Stock("Barricade", 1);
            Press(KeyCode.B);
            PlaceAt("Turret", Vector3.zero);
            PlaceAt("Barricade", new Vector3(20, 0, 0));
            Press(KeyCode.B);
            Run(1);
            // 700 damage breaks the barricade, leaving only the turret. The turret is at 150 of
            // the 300 it is later repaired to, so it shows durability 50 and price 50.
            Trap("Turret").TakeDamage(150);
            Trap("Barricade").TakeDamage(700);
            Run(0.1f);
            Assert.Single(Object.FindObjectsOfType<HealthTrap>());

            waves.ActivateRepairTraps(true);
            // Standing at (0,0,2) puts the player by the turret, whose repair window is checked
            // below.
            Player.transform.position = new Vector3(0, 0, 2);
            Run(0.1f);
            Assert.Equal("50", GameObject.Find("Trap Durability").GetComponent<UnityEngine.UI.Text>().text);
            Assert.Equal("50", GameObject.Find("Repair Price").GetComponent<UnityEngine.UI.Text>().text);
            Assert.Equal("TURRET", GameObject.Find("Repair Trap Name").GetComponent<UnityEngine.UI.Text>().text);

            // 40 cash is below the price of 50, so pressing E changes neither health nor cash.
            PlayerData.instance.cash = 40;
            Press(KeyCode.E);
            Assert.Equal(150f, Trap("Turret").currentHealth);
            Assert.Equal(40, (int)PlayerData.instance.cash);

            // A REPAIR skill lowers the price to 37. The repair then leaves 40 − 37 = 3 cash,
            // scores 10 and closes the window.
            SkillManager.instance.skills.Add(new Skill("REPAIR", 1, 0));
            Run(0.1f);
            Assert.Equal("37", GameObject.Find("Repair Price").GetComponent<UnityEngine.UI.Text>().text);
            Press(KeyCode.E);
            Assert.Equal(300f, Trap("Turret").currentHealth);
            Assert.Equal(3, (int)PlayerData.instance.cash);
            Assert.Equal(10, (int)GameStatistics.instance.scoreRepair);
            Assert.Null(GameObject.Find("Repair Trap Window"));
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void PlacedTrapsAreSavedWithTheirHealthAndRebuiltOnTheNextLoad()
        {
            PlayToStore(2);
            Stock("Zombie Grinder", 2);
            Press(KeyCode.B);
            // Placed from (3,0,5), the grinder lands at (3,0,7). 100 damage leaves it at 300 of
            // 400 health, which the save keeps.
            PlaceAt("Zombie Grinder", new Vector3(3, 0, 5));
            Press(KeyCode.B);
            Run(1);
            Trap("Zombie Grinder").TakeDamage(100);
            Object.FindObjectOfType<SaveManager>().SavePlayerData();

            // Reloading rebuilds the trap from the save with the same position, health and
            // ChainsawTrap component. One of the two stocked grinders is still in stock.
            SceneManager.LoadScene("Zombie Scene");
            Run(0.5f);
            var trap = Trap("Zombie Grinder");
            Assert.Equal(new Vector3(3, 0, 7), trap.transform.position);
            Assert.Equal(300f, trap.currentHealth);
            Assert.Equal(400f, trap.maxHealth);
            Assert.NotNull(trap.GetComponent<ChainsawTrap>());
            Assert.Equal(1, (int)BuildingManager.instance.GetTrapByName("Zombie Grinder").amount);
            Assert.Empty(Engine.errors);
        }
    }
}
