/*
 * Sets up and tears down the xUnit scene tests and gives them shared helpers for time, input and
 * lookups. The constructor resets the engine, seeds Random with 7, points PlayerPrefs at a
 * temporary file with a fresh GUID in its name, sets the two tutorial prefs to "Yes", then
 * registers player actions and scenes. Dispose deletes that file. Waiting is done by stepping the
 * engine in 1/30 second frames. Engine and the game managers are reached through static members,
 * so the assembly attribute turns off parallel test runs.
 */
using System;
using System.IO;
using System.Linq;
using Invector;
using Invector.CharacterController;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Each test starts from a reset engine with its PlayerPrefs in a fresh temporary file.
    /// </summary>
    public abstract class SceneTest : IDisposable
    {
        protected SceneTest()
        {
            Engine.Reset();
            // The fixed seed gives every test the same random sequence.
            UnityEngine.Random.InitState(7);
            // The GUID gives each test its own prefs file, so waves or upgrades saved by one test
            // cannot reach another.
            Engine.prefsPath = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
            PlayerPrefs.SetString("Tutorial Start", "Yes");
            PlayerPrefs.SetString("Tutorial Store", "Yes");
            PlayerActions.SetPlayerActions();
            Example.Scenes.Register();
        }

        public void Dispose()
        {
            if (File.Exists(Engine.prefsPath)) File.Delete(Engine.prefsPath);
        }

        protected static void Run(float seconds)
        {
            // Time goes forward in whole 1/30 s frames. Run(0.5f) takes about 15 steps, and Run(0)
            // takes none.
            for (float t = 0; t < seconds; t += 1 / 30f) Engine.Step(1 / 30f);
        }

        protected static GameObject Player => GameObject.FindWithTag("Player");
        protected static v_AIController[] Alive() => Object.FindObjectsOfType<v_AIController>().Where(a => !a.isDead).ToArray();
        protected static string Text(string name) => GameObject.Find(name).GetComponent<UnityEngine.UI.Text>().text;
        protected static WeaponStatistics Statistic(string weapon) => GameStatistics.instance.weaponStatistics.Find(w => w.nameWeapon == weapon);
        /// <summary>
        /// Passing true also searches inactive children. First throws if no child has the name.
        /// </summary>
        protected static GameObject Child(Component c, string name) => c.GetComponentsInChildren<Transform>(true).First(t => t.name == name).gameObject;

        // Kills every living enemy until the wave is over and nothing is alive.
        protected static void ClearWave()
        {
            var waves = Object.FindObjectOfType<WaveController>();
            // The loop is capped at 200 rounds of half a second, which is about 100 simulated
            // seconds. It stops once a new wave can start and no enemy is alive.
            for (int i = 0; i < 200 && !(waves.canStartNewWave && Alive().Length == 0); i++)
            {
                foreach (var zombie in Alive())
                    zombie.TakeDamage(new vDamage(1000));
                // The half second between rounds gives later spawns time to appear, so they get
                // killed on the next round.
                Run(0.5f);
            }
            Run(12);
        }

        // Holds Tab, points at the named wheel entry, clicks it and lets Tab go.
        protected static void Choose(string entry)
        {
            Engine.Press(KeyCode.Tab);
            // Tab is held without a release. The 0.2 s wait comes before GameObject.Find because
            // Find only returns active objects, so the entry must already be on screen.
            Run(0.2f);
            Engine.SetMousePosition(GameObject.Find(entry).transform.position);
            Press(KeyCode.Mouse0);
            Engine.Release(KeyCode.Tab);
            Run(0.2f);
        }

        protected static void Press(KeyCode key)
        {
            Engine.Press(key);
            // The key is down for one frame and up for the next. A later Press therefore reads as
            // a new press and not as a held key.
            Engine.Step(1 / 30f);
            Engine.Release(key);
            Engine.Step(1 / 30f);
        }
    }
}
