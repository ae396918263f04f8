/*
 * Checks what follows the player's death in the wave mode, plus the HUD bars and the tutorial
 * hints. Play loads the scene, waits for the first wave and kills a chosen number of enemies as
 * the player. Die then kills the player and waits for the results screen, so the tests call Play
 * before Die. Results are read from UI texts, the Steam best-score stat and a private achievements
 * set.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Invector;
using Invector.CharacterController;
using Steamworks;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class ResultsTests : SceneTest
    {
        static bool Shown(string name) => GameObject.Find(name) != null;

        /// <summary>
        /// Eleven seconds let the first wave spawn. Setting the player as sender credits each kill,
        /// and the half-second run lets counters and score update.
        /// </summary>
        static WaveController Play(int kills)
        {
            SceneManager.LoadScene("Zombie Scene");
            Run(11);
            foreach (var zombie in Object.FindObjectsOfType<v_AIController>().Take(kills))
                zombie.TakeDamage(new vDamage(1000) { sender = Player.transform });
            Run(0.5f);
            return Object.FindObjectOfType<WaveController>();
        }

        /// <summary>
        /// A 1000-point hit kills the player, and the 10-second run lets the death reach the
        /// results screen.
        /// </summary>
        static void Die()
        {
            Player.GetComponent<vThirdPersonController>().TakeDamage(new vDamage(1000));
            Run(10);
        }

        static int BestStat()
        {
            // Reads the BestSurvivalScore stat for the current Steam user through its out
            // parameter.
            SteamUserStats.GetUserStat(SteamUser.GetSteamID(), "BestSurvivalScore", out int best);
            return best;
        }

        [Fact]
        public void DeathStopsTheWavesOpensTheResultsStoresTheBestScoreAndRestartsFromTheDetailsTab()
        {
            // Two kills give a total score of 20, 10 per kill. That total also becomes the best
            // score and the stored stat. No enemy is left alive, and the statistics tab is shown
            // first.
            var waves = Play(2);
            Die();
            Assert.Equal("YOU ARE DEAD", waves.waveInfoUI.text);
            Assert.Equal(0, Object.FindObjectsOfType<v_AIController>().Count(z => !z.isDead));
            Assert.True(waves.resultMenu.activeSelf);
            Assert.True(Shown("STATISTICS Content"));
            Assert.False(Shown("DETAILS Content"));
            Assert.Equal("1", Text("Waves Survived"));
            Assert.Equal("2", Text("Zombies Killed"));
            Assert.Equal("20", Text("Total Score"));
            Assert.Equal("20", Text("Best Score"));
            Assert.Equal("<color=#701A1AFF><b>1</b></color> / 1", Text("World Rank"));
            Assert.Equal("COLT M1911", Text("Title"));
            Assert.Equal("2", Text("Kills"));
            Assert.Equal(20, BestStat());
            // The achievements set is read by reflection from a non-public static field of
            // SteamAPI.
            var achievements = (HashSet<string>)typeof(SteamAPI).GetField("achievements", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            Assert.Contains("FIRST_BLOOD", achievements);

            // R does nothing on the statistics tab. E switches to details, where R reloads the
            // scene with the results closed.
            Press(KeyCode.R);
            Assert.True(waves.resultMenu.activeSelf);
            Press(KeyCode.E);
            Assert.True(Shown("DETAILS Content"));
            Assert.False(Shown("STATISTICS Content"));
            Press(KeyCode.R);
            Run(0.1f);
            Assert.Equal("Zombie Scene", Engine.currentScene);
            Assert.False(Object.FindObjectOfType<WaveController>().resultMenu.activeSelf);

            // A second death with no kills shows a total of 0, while the best score stays 20.
            Run(11);
            Die();
            Assert.Equal("0", Text("Total Score"));
            Assert.Equal("20", Text("Best Score"));
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void TheMainMenuKeyWorksOnTheDetailsTabOnly()
        {
            Play(0);
            Die();
            // On the statistics tab Escape keeps the scene. After Return and Q the statistics tab
            // is showing, and Return followed by Escape loads Main Menu.
            Press(KeyCode.Escape);
            Assert.Equal("Zombie Scene", Engine.currentScene);
            Press(KeyCode.Return);
            Press(KeyCode.Q);
            Assert.True(Shown("STATISTICS Content"));
            Press(KeyCode.Return);
            Press(KeyCode.Escape);
            Assert.Equal("Main Menu", Engine.currentScene);
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void HudBarsFollowHealthArmorAndScore()
        {
            var waves = Play(0);
            Assert.Equal("100", Text("Life"));
            var armor = Player.GetComponent<Armor>();
            // With 50 armor, 70 damage empties the armor and takes 20 from life, so the HUD shows
            // 80 with a fill of 0.8. One kill shows a survival score of 10. After the armor is
            // recovered, a 500-point hit takes life to 0.
            armor.maxArmor = armor.currentArmor = 50;
            Player.GetComponent<vThirdPersonController>().TakeDamage(new vDamage(70));
            Run(0.1f);
            Assert.Equal("0", Text("Armor"));
            Assert.Equal("80", Text("Life"));
            Assert.Equal(0.8f, GameObject.Find("Life Fill").GetComponent<Image>().fillAmount, 3);
            Object.FindObjectsOfType<v_AIController>()[0].TakeDamage(new vDamage(1000) { sender = Player.transform });
            Run(0.1f);
            Assert.Equal("10", Text("Survival Score"));
            armor.RecoverArmor();
            Player.GetComponent<vThirdPersonController>().TakeDamage(new vDamage(500));
            Run(0.1f);
            Assert.Equal("0", Text("Life"));
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void TutorialHintsPauseTheGameAndShowOnlyTheFirstTime()
        {
            // Deleting both tutorial prefs makes the hints appear as on a first run.
            PlayerPrefs.DeleteKey("Tutorial Start");
            PlayerPrefs.DeleteKey("Tutorial Store");
            SceneManager.LoadScene("Zombie Scene");
            Run(0.5f);
            // The first hint shows 1.5 s after a key press, with time nearly stopped. Each A
            // advances one hint; after the last, the hints close, time returns to 1 and "Yes" is
            // saved.
            Press(KeyCode.A);
            Run(1.5f);
            Assert.True(Shown("Tutorial Start Hint 1"));
            Assert.True(Time.timeScale < 0.01f);
            Press(KeyCode.A);
            Assert.False(Shown("Tutorial Start Hint 1"));
            Assert.True(Shown("Tutorial Start Hint 2"));
            Press(KeyCode.A);
            Press(KeyCode.A);
            Assert.False(Shown("Tutorial Start Hint 3"));
            Assert.Equal(1f, Time.timeScale);
            Assert.Equal("Yes", PlayerPrefs.GetString("Tutorial Start"));

            // Standing at the Store Hint object shows the store hints. Two presses close them and
            // save their flag.
            Player.transform.position = GameObject.Find("Store Hint").transform.position;
            Run(1.5f);
            Assert.True(Shown("Tutorial Store Hint 1"));
            Press(KeyCode.A);
            Press(KeyCode.A);
            Assert.Equal("Yes", PlayerPrefs.GetString("Tutorial Store"));
            Assert.Equal(1f, Time.timeScale);

            // After a reload with both flags saved, neither the start tutorial nor the store hint
            // object exists, and time stays at 1.
            SceneManager.LoadScene("Zombie Scene");
            Run(1);
            Assert.False(Shown("Tutorial Start"));
            Assert.False(Shown("Store Hint"));
            Assert.Equal(1f, Time.timeScale);
            Assert.Empty(Engine.errors);
        }
    }
}
