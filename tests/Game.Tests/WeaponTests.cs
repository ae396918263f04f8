/*
 * Tests weapons in the regular zombie scene. The tests aim the player and the muzzle with LookAt
 * at an enemy's Head child and fire with Mouse0. They check clip counts, enemy health and death,
 * kill statistics per weapon and HUD texts. The weapons covered are the Colt, an RPG equipped as
 * item 16, and a machete chosen from the weapon wheel.
 */
using System.Linq;
using Invector;
using Invector.CharacterController;
using Invector.ItemManager;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class WeaponTests : SceneTest
    {
        /// <summary>
        /// First throws if no enemy is alive.
        /// </summary>
        static v_AIController Nearest() => Alive().OrderBy(a => Vector3.Distance(a.transform.position, Player.transform.position)).First();

        [Fact]
        public void AShotSpendsARoundAndAnEmptyClipRefusesUntilRReloadsFromTheStock()
        {
            SceneManager.LoadScene("Zombie Scene");
            Run(10);
            var colt = Player.GetComponent<vShooterManager>().rWeapon;
            var enemy = Nearest();
            Player.transform.LookAt(enemy.transform);
            colt.muzzle.LookAt(Child(enemy, "Head").transform);
            Press(KeyCode.Mouse0);
            // A clip of 7 drops to 6 after the first head shot. The second shot, 0.3 s later,
            // kills the enemy.
            Assert.Equal(6, colt.ammoCount);
            Assert.True(enemy.currentHealth < enemy.maxHealth);
            Run(0.3f);
            Press(KeyCode.Mouse0);
            Assert.True(enemy.isDead);
            Assert.Equal(1, Statistic("Colt M1911").zombieKilled);

            for (int i = 0; i < 5; i++)
            {
                Run(0.3f);
                Press(KeyCode.Mouse0);
            }
            // Five more shots use the last five rounds: 7 − 2 − 5 = 0.
            Assert.Equal(0, colt.ammoCount);
            Run(0.3f);
            Engine.Press(KeyCode.Mouse0);
            Run(0.1f);
            // Holding fire on an empty clip does not start shooting.
            Assert.False(Player.GetComponent<vShooterManager>().isShooting);
            Engine.Release(KeyCode.Mouse0);
            Assert.Equal(0, colt.ammoCount);
            Assert.Equal("0", Text("Clip"));

            Press(KeyCode.R);
            // R refills the clip to 7 from the stock, so the stock goes from 42 to 35.
            Assert.Equal(7, colt.ammoCount);
            Assert.Equal("35", Text("Ammo"));
            Assert.Equal("7", Text("Clip"));
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void AnRpgRocketKillsTheEnemiesAroundItsHitForTheRpg()
        {
            SceneManager.LoadScene("Zombie Scene");
            Run(8);
            var items = Player.GetComponent<vItemManager>();
            // The RPG is put into the equip area of the first change-equipment controller.
            items.EquipItemV2(Player.GetComponent<vInventory>().changeEquipmentControllers[0].equipArea, items.GetItem(16));
            var zombies = Alive().Take(2).ToArray();
            for (int i = 0; i < 2; i++)
            {
                zombies[i].chaseSpeed = 0;
                // The two enemies are frozen at offsets (0, 0, 8) and (1, 0, 9), both within reach
                // of a single blast.
                zombies[i].transform.position = Player.transform.position + new Vector3(i, 0, 8 + i);
            }
            Run(0.1f);
            Player.GetComponent<vShooterManager>().rWeapon.muzzle.LookAt(Child(zombies[0], "Head").transform);
            Press(KeyCode.Mouse0);
            Run(0.1f);
            // A destroyed Unity object tests as false. The first enemy must therefore be gone or
            // dead, and the second must be gone.
            Assert.False(zombies[0] && !zombies[0].isDead);
            Assert.False(zombies[1]);
            Assert.Equal(2, Statistic("RPG-7").zombieKilled);
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void AMacheteKillIsCountedUnderMacheteAndShowsItsDecalsWhileTheColtKeepsItsClip()
        {
            SceneManager.LoadScene("Zombie Scene");
            Run(8);
            // Setting the clip to 3 before switching checks later that the switch back restores
            // the clip.
            Player.GetComponent<vShooterManager>().rWeapon.ammoCount = 3;
            Choose("Wheel Machete");
            var machete = Player.GetComponent<vMeleeManager>().rightWeapon;
            Assert.Equal("Machete", machete.nameWeapon);
            Assert.Null(Player.GetComponent<vShooterManager>().rWeapon);
            Assert.Equal("--", Text("Ammo"));

            // The test waits up to 60 × 0.5 = 30 s for the nearest enemy to come within 2 m.
            for (int i = 0; i < 60 && Vector3.Distance(Nearest().transform.position, Player.transform.position) > 2; i++) Run(0.5f);
            var enemy = Nearest();
            Player.transform.LookAt(enemy.transform);
            Press(KeyCode.Mouse0);
            // The first hit leaves the enemy alive but adds a Cut Decal to it and turns on the
            // blood decal on the blade.
            Assert.False(enemy.isDead);
            Assert.Contains(enemy.GetComponentsInChildren<Transform>(), t => t.name == "Cut Decal");
            Assert.True(Child(machete, "Blade Blood Decal").activeSelf);
            Run(0.4f);
            Press(KeyCode.Mouse0);
            Assert.True(enemy.isDead);
            Assert.Equal(1, Statistic("Machete").zombieKilled);
            Choose("Wheel Colt M1911");
            // The Colt comes back with the 3 rounds it had before the machete was chosen.
            Assert.Equal(3, Player.GetComponent<vShooterManager>().rWeapon.ammoCount);
            Assert.Equal("3", Text("Clip"));
            Assert.Empty(Engine.errors);
        }
    }
}
