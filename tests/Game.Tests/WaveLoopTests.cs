/*
 * Tests the wave loop in the regular and infinite zombie scenes. Enemies are killed with
 * 1000-damage hits, and the tests check the wave number, the remaining-enemy counter, the number
 * alive, the store room and the N key that starts the next wave. They also check that a cleared
 * wave saved to prefs loads back in the store phase.
 */
using System.Linq;
using Invector;
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class WaveLoopTests : SceneTest
    {
        [Fact]
        public void WaveOneSpawnsToItsCapCountsDeathsOpensTheStoreAndTheNewWaveKeyStartsWaveTwo()
        {
            SceneManager.LoadScene("Zombie Scene");
            var waves = Object.FindObjectOfType<WaveController>();
            Run(11);
            Assert.Equal(1, (int)waves.currentWave);
            // After 11 s, two enemies are alive while the counter reads 3. Wave 1 has 3 enemies in
            // all and no more than two alive at a time.
            Assert.Equal(2, Alive().Length);
            Assert.Equal("1", waves.currentWaveUI.text);
            Assert.Equal("3", waves.enemiesToEndWaveUI.text);

            Alive()[0].TakeDamage(new vDamage(1000));
            Run(0.1f);
            Assert.Equal("2", waves.enemiesToEndWaveUI.text);
            Run(2);
            // Two seconds after one enemy is killed, the third has spawned to bring the count back
            // to two. The wave is not over.
            Assert.Equal(2, Alive().Length);
            Assert.False(waves.canStartNewWave);
            foreach (var zombie in Alive()) zombie.TakeDamage(new vDamage(1000));
            Run(7);

            Assert.Equal("0", waves.enemiesToEndWaveUI.text);
            Assert.True(waves.canStartNewWave);
            Assert.True(waves.storeRoom.activeSelf);
            // All three kills count toward the total, and 7 s later the store room is open.
            Assert.Equal(3, (int)GameStatistics.instance.zombieKilled);

            Press(KeyCode.N);
            Run(3.5f);
            Assert.Equal(2, (int)waves.currentWave);
            Assert.Equal("2", waves.currentWaveUI.text);
            // Wave 2 needs 4 kills.
            Assert.Equal("4", waves.enemiesToEndWaveUI.text);
            Assert.False(waves.canStartNewWave);
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void HordeModeAndASavedWaveBeginInTheStorePhase()
        {
            SceneManager.LoadScene("Zombie Scene Infinite");
            var waves = Object.FindObjectOfType<WaveController>();
            Run(7);
            // Horde mode starts at wave 0 with the store already open. N starts wave 1.
            Assert.Equal(0, (int)waves.currentWave);
            Assert.Equal("PREPARE FOR BATTLE", waves.waveInfoUI.text);
            Assert.True(waves.storeRoom.activeSelf);
            Press(KeyCode.N);
            Run(7.5f);
            Assert.Equal("1", waves.currentWaveUI.text);

            SceneManager.LoadScene("Zombie Scene");
            Run(11);
            Alive()[0].TakeDamage(new vDamage(1000));
            Run(2);
            foreach (var zombie in Alive())
            {
                zombie.TakeDamage(new vDamage(1000));
                // The 0.1 s gaps let each death be processed before the next hit.
                Run(0.1f);
            }
            Run(7);
            Assert.True(Object.FindObjectOfType<WaveController>().storeRoom.activeSelf);

            // This test's prefs file still holds the cleared wave 1, so the new load starts with
            // no enemies and a new wave ready.
            SceneManager.LoadScene("Zombie Scene");
            waves = Object.FindObjectOfType<WaveController>();
            Run(5);
            Assert.Equal(1, (int)waves.currentWave);
            Assert.True(waves.canStartNewWave);
            Assert.Equal("WAVE CLEARED", waves.waveInfoUI.text);
            Assert.Empty(Alive());

            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void AWaveEndsOnlyWhenItsLastEnemiesAreDeadAndTheNextWaveEndsToo()
        {
            SceneManager.LoadScene("Zombie Scene");
            var waves = Object.FindObjectOfType<WaveController>();
            Run(12);
            foreach (var zombie in Alive()) zombie.TakeDamage(new vDamage(1000));
            Run(2);
            // Two seconds after the first two are killed, exactly one enemy is alive, which is the
            // third spawn, and the wave has not ended.
            Assert.Single(Alive());
            Assert.False(waves.canStartNewWave);
            Run(2);
            ClearWave();
            Assert.Equal("0", waves.enemiesToEndWaveUI.text);

            Press(KeyCode.N);
            Run(4);
            ClearWave();
            Assert.Equal(2, (int)waves.currentWave);
            Assert.True(waves.canStartNewWave);
            Assert.Equal("0", waves.enemiesToEndWaveUI.text);
            // The 7 kills are the 3 from wave 1 plus the 4 from wave 2.
            Assert.Equal(7, (int)GameStatistics.instance.zombieKilled);
            Assert.Empty(Engine.errors);
        }
    }
}
