/*
 * Tests for the workbench and the perks machine in the regular zombie scene. Each test clears the
 * first wave so that points are earned, then overwrites the point totals and uses the E key at a
 * station. The tests check prices, changes to weapon and player stats, refusals when points run
 * short or a stage is at its maximum, and the paused time scale. They also check that progress
 * saved at the end of a wave is loaded into the next game.
 */
using System.Linq;
using Invector;
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class UpgradeTests : SceneTest
    {
        /// <summary>
        /// The weapon is read again on every use. Tests call it the Colt because that is the
        /// starting right-hand weapon.
        /// </summary>
        static vShooterWeapon Colt => Player.GetComponent<vShooterManager>().rWeapon;

        static void Open(string station, float wait)
        {
            Player.transform.position = GameObject.Find(station).transform.position;
            Run(0.1f);
            Press(KeyCode.E);
            // A wait of 0 runs no frames, which is used for the workbench. The perks machine is
            // given 2.5 s to turn the player toward its target rotation.
            Run(wait);
        }

        [Fact]
        public void WorkbenchSpendsUpgradePointsOnTheWeaponAndTrapAndRefusesWhenShort()
        {
            SceneManager.LoadScene("Zombie Scene");
            Run(1);
            Assert.Equal(0, (int)UpgradeWeaponManager.instance.upgradePoints);
            Run(10);
            ClearWave();
            // Clearing a wave earns upgrade points. The total is then set to 2 so that the costs
            // below give exact numbers.
            Assert.True(UpgradeWeaponManager.instance.upgradePoints > 0);
            UpgradeWeaponManager.instance.upgradePoints = 2;

            Open("Workbench", 0);
            Assert.True(GameObject.Find("Workbench Menu").activeSelf);
            // Input is still handled while time is almost stopped, as the presses that follow
            // show.
            Assert.True(Time.timeScale < 0.01f);
            Assert.Equal("COLT M1911", Text("Workbench Selected"));
            Assert.Equal("43", Text("Next Damage"));

            // Level 1 costs 1 point, so 2 becomes 1. Damage rises to the 43 shown as Next Damage,
            // and the clip becomes 11.
            Press(KeyCode.Return);
            Assert.Equal(1, (int)UpgradeWeaponManager.instance.upgradePoints);
            Assert.Equal(1, (int)SkillManager.instance.skillPoints);
            Assert.Equal(43, Colt.maxDamage);
            Assert.Equal(43, Colt.minDamage);
            Assert.Equal(11, Colt.clipSize);
            Assert.Equal("1", Text("Weapon Level"));
            Assert.Equal("1", Text("Upgrade Points"));

            // Level 2 costs more than the 1 point left, so nothing changes and the Apply Upgrade
            // button is gone.
            Press(KeyCode.Return);
            Assert.Equal(1, (int)UpgradeWeaponManager.instance.upgradePoints);
            Assert.Equal(1, (int)SkillManager.instance.skillPoints);
            Assert.Equal(43, Colt.maxDamage);
            Assert.Null(GameObject.Find("Apply Upgrade"));

            Press(KeyCode.UpArrow);
            Assert.Equal("BARRICADE", Text("Workbench Selected"));
            // The barricade upgrade costs the last point and sets its durability to 900.
            Press(KeyCode.Return);
            Assert.Equal(0, (int)UpgradeWeaponManager.instance.upgradePoints);
            Assert.Equal(900, UpgradeWeaponManager.instance.trapUpgrade.Single(t => t.title == "Barricade").durability);

            Press(KeyCode.Escape);
            Assert.Null(GameObject.Find("Workbench Menu"));
            Run(1);
            // One second after Escape, time runs at normal speed and the Escape press has not
            // opened the main menu.
            Assert.Equal(1f, Time.timeScale);
            Assert.False(Object.FindObjectOfType<OpenMainMenu>().isOpen);
            PlayerData.instance.cash = 50;
            Open("Store Colt M1911 Ammo", 0);
            // The ammo offer now shows a maximum stock of 70. With 50 cash one pack is bought,
            // taking the stock from 42 to 56.
            Assert.Equal("/ 70", Text("Max Stock"));
            Assert.Equal(56, WeaponsManager.instance.GetAmmo(14));
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void PerksMachineBuysSkillStagesThatUpgradeThePlayerAndRefusesWhenShort()
        {
            SceneManager.LoadScene("Zombie Scene");
            Run(11);
            ClearWave();
            Assert.True(SkillManager.instance.skillPoints > 0);
            SkillManager.instance.skillPoints = 2;
            // A target yaw of 90 degrees is set before opening, and the 2.5 s wait is checked to
            // have turned the player to it.
            Object.FindObjectOfType<PerksMachine>().targetPlayerRotation = Quaternion.Euler(0, 90, 0);

            Open("Perks Machine", 2.5f);
            Assert.Equal(90, Mathf.RoundToInt(Player.transform.eulerAngles.y));
            Assert.Equal("HEALTH", Text("Skill"));
            Assert.Equal("1", Text("Skill Price"));
            // HEALTH stage 1 costs 1 point and raises max health to 110.
            Press(KeyCode.Return);
            Assert.Equal(1, (int)SkillManager.instance.skillPoints);
            Assert.Equal(110, Player.GetComponent<vThirdPersonController>().maxHealth);
            Run(2.5f);

            Press(KeyCode.RightArrow);
            Assert.Equal("ARMOR", Text("Skill"));
            Press(KeyCode.Return);
            Assert.Equal(0, (int)SkillManager.instance.skillPoints);
            // ARMOR stage 1 spends the last point, and it fills current armor to the new maximum
            // of 25.
            Assert.Equal(25, Player.GetComponent<Armor>().maxArmor);
            Assert.Equal(25, Player.GetComponent<Armor>().currentArmor);
            Run(2.5f);

            // With 0 points this press is refused, so ARMOR stays at stage 1 and the Upgrade Skill
            // button is gone.
            Press(KeyCode.Return);
            Assert.Equal(1, SkillManager.instance.skills.Single(s => s.skillName == "ARMOR").currentStage);
            Assert.Null(GameObject.Find("Upgrade Skill"));

            Press(KeyCode.Escape);
            Run(2);
            Assert.Null(GameObject.Find("Skills Menu"));
            Assert.True(Player.GetComponent<vShooterMeleeInput>().enabled);
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void MaxedWeaponAndSkillRefuseFurtherPurchases()
        {
            SceneManager.LoadScene("Zombie Scene");
            Run(11);
            ClearWave();
            UpgradeWeaponManager.instance.upgradePoints = 10;
            Open("Workbench", 0);
            // The levels cost 1 + 2 + 3 points, so 6 of the 10 are spent and level 3 is reached
            // with damage 61. The fourth press is refused and the Weapon Upgrade button is gone.
            for (int i = 0; i < 4; i++) Press(KeyCode.Return);
            Assert.Equal(4, (int)UpgradeWeaponManager.instance.upgradePoints);
            Assert.Equal(61, Colt.maxDamage);
            Assert.Equal("3", Text("Weapon Level"));
            Assert.Null(GameObject.Find("Weapon Upgrade"));
            Press(KeyCode.Escape);

            SkillManager.instance.skillPoints = 10;
            Open("Perks Machine", 2.5f);
            // Six right presses move the selection from HEALTH to LOOT.
            for (int i = 0; i < 6; i++) Press(KeyCode.RightArrow);
            Assert.Equal("LOOT", Text("Skill"));
            Press(KeyCode.Return);
            Run(2.5f);
            Press(KeyCode.Return);
            Run(2.5f);
            // Points fall by 2 while the stage stays at 1, so only the first of the two presses
            // buys anything.
            Assert.Equal(8, (int)SkillManager.instance.skillPoints);
            Assert.Equal(1, SkillManager.instance.skills.Single(s => s.skillName == "LOOT").currentStage);
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void UpgradesAndSkillsAreSavedAtTheWaveEndAndLoadedIntoTheNextGame()
        {
            SceneManager.LoadScene("Zombie Scene");
            Run(11);
            ClearWave();
            // One point each is enough for weapon level 1 and HEALTH stage 1.
            UpgradeWeaponManager.instance.upgradePoints = 1;
            SkillManager.instance.skillPoints = 1;
            Open("Workbench", 0);
            Press(KeyCode.Return);
            Press(KeyCode.Escape);
            Open("Perks Machine", 2.5f);
            Press(KeyCode.Return);
            Run(2.5f);
            Press(KeyCode.Escape);
            Run(2);
            Press(KeyCode.N);
            Run(4);
            // Wave 2 is started with N and cleared, and the end of that wave is where progress is
            // saved.
            ClearWave();

            SceneManager.LoadScene("Zombie Scene");
            Run(1);
            // After a new load of the scene, the saved weapon level and health stage are already
            // applied within 1 s.
            Assert.Equal(43, Colt.maxDamage);
            Assert.Equal(110, Player.GetComponent<vThirdPersonController>().maxHealth);
            Assert.Equal(1, SkillManager.instance.skills.Single(s => s.skillName == "HEALTH").currentStage);
            Run(6);
            // Seven seconds into the new game, each point total reads 1.
            Assert.Equal(1, (int)UpgradeWeaponManager.instance.upgradePoints);
            Assert.Equal(1, (int)SkillManager.instance.skillPoints);
            Open("Workbench", 0);
            Assert.Equal("1", Text("Weapon Level"));
            Press(KeyCode.Escape);
            SkillManager.instance.skillPoints = 2;
            Open("Perks Machine", 2.5f);
            Assert.Equal("2", Text("Stage"));
            Assert.Equal("2", Text("Skill Price"));
            // HEALTH stage 2 costs the 2 points shown and raises max health from 110 to 125.
            Press(KeyCode.Return);
            Assert.Equal(2, SkillManager.instance.skills.Single(s => s.skillName == "HEALTH").currentStage);
            Assert.Equal(125, Player.GetComponent<vThirdPersonController>().maxHealth);
            Assert.Empty(Engine.errors);
        }
    }
}
