using System;
using System.IO;
using UnityEngine;
using Xunit;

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
            UnityEngine.Random.InitState(7);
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
            for (float t = 0; t < seconds; t += 1 / 30f) Engine.Step(1 / 30f);
        }

        protected static void Press(KeyCode key)
        {
            Engine.Press(key);
            Engine.Step(1 / 30f);
            Engine.Release(key);
            Engine.Step(1 / 30f);
        }
    }
}
