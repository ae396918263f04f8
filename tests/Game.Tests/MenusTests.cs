/*
 * Drives the main menu, the pause menu, the settings tabs and two standalone menu components
 * through simulated key presses. It checks scene loads, saved PlayerPrefs, audio volumes, quality
 * and post-processing, key bindings, handedness and language. OpenSettings reaches the settings
 * screen from the main menu and tabs across it. Hold keeps a key down for a set time, so sliders
 * move by an amount tied to that time. The last two tests build a TableMenu and a CameraMove on
 * new GameObjects instead of loading a scene.
 */
using System.Linq;
using Lean.Localization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.PostProcessing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class MenusTests : SceneTest
    {
        /// <summary>
        /// Finds the named object and returns its T component. If no object has that name, Find
        /// returns null and the call ends the test with a null reference.
        /// </summary>
        static T Find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

        /// <summary>
        /// Presses the key, runs for the given seconds, releases it and runs 0.1 s more. Because
        /// slider changes depend on hold time, the tests assert ranges rather than exact values.
        /// </summary>
        static void Hold(KeyCode key, float seconds)
        {
            Engine.Press(key);
            Run(seconds);
            Engine.Release(key);
            Run(0.1f);
        }

        /// <summary>
        /// Down then Return opens the settings entry below Play. Each Tab press moves one tab on:
        /// the tests use 0 for sound and language, 1 for controls and 2 for graphics.
        /// </summary>
        static void OpenSettings(int tabPresses)
        {
            SceneManager.LoadScene("Main Menu");
            Run(0.1f);
            Press(KeyCode.DownArrow);
            Press(KeyCode.Return);
            for (int i = 0; i < tabPresses; i++) Press(KeyCode.Tab);
        }

        [Fact]
        public void PlayOpensTheModeSelectWhereTheLockedHordeModeCannotBeChosenAndReturnLoadsTheWaveMode()
        {
            SceneManager.LoadScene("Main Menu");
            Run(0.1f);
            // Return on Play opens the mode select, and Escape returns with Play still selected.
            // Right then moves onto the locked horde mode, yet Return loads the wave scene and
            // records it in LoadLevel.levelNameStatic.
            Press(KeyCode.Return);
            Assert.True(GameObject.Find("Game Modes").activeSelf);
            Press(KeyCode.Escape);
            Assert.Equal("> Play", Find<Text>("Selected").text);
            Press(KeyCode.Return);
            Press(KeyCode.RightArrow);
            Press(KeyCode.Return);
            Run(0.1f);
            Assert.Equal("Zombie Scene", Engine.currentScene);
            Assert.Equal("Zombie Scene", LoadLevel.levelNameStatic);
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void HordeModeOpensWithItsPrefAndLoadsTheInfiniteScene()
        {
            // With HordeModeOpen set to 1 before the menu loads, the second mode button's lock
            // image is hidden, and choosing it loads the infinite scene.
            PlayerPrefs.SetInt("HordeModeOpen", 1);
            SceneManager.LoadScene("Main Menu");
            Run(0.1f);
            Press(KeyCode.Return);
            Assert.False(Object.FindObjectOfType<GameModes>().gameModeButtons[1].blockImage.gameObject.activeSelf);
            Press(KeyCode.RightArrow);
            Press(KeyCode.Return);
            Run(0.1f);
            Assert.Equal("Zombie Scene Infinite", Engine.currentScene);
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void UpWrapsToExitAndReturnQuits()
        {
            SceneManager.LoadScene("Main Menu");
            Run(0.1f);
            // Up from the first entry wraps to Exit, and Return on Exit requests quit.
            Press(KeyCode.UpArrow);
            Assert.Equal("> Exit", Find<Text>("Selected").text);
            Press(KeyCode.Return);
            Assert.True(Engine.quitRequested);
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void VolumesFollowTheSlidersIntoTheSoundManagerAndAreSavedOnClose()
        {
            OpenSettings(0);
            var music = Find<AudioSource>("Menu Music");
            var click = Find<AudioSource>("Activate Sound");
            // Left is held 0.5 s on music and 1 s on sound. The sliders run 0 to 100 and each
            // AudioSource gets value / 100, so a value of 92 gives a volume of 0.92.
            Hold(KeyCode.LeftArrow, 0.5f);
            Press(KeyCode.DownArrow);
            Hold(KeyCode.LeftArrow, 1f);
            float musicValue = Find<Slider>("Music Volume").value, soundValue = Find<Slider>("Sound Volume").value;
            Assert.InRange(musicValue, 90, 97);
            Assert.InRange(soundValue, 85, 93);
            Assert.Equal(soundValue.ToString(), Find<Text>("Sound Volume Value").text);
            Assert.Equal(musicValue / 100, music.volume, 3);
            Assert.Equal(soundValue / 100, click.volume, 3);
            // After Escape closes settings, both slider values are found in PlayerPrefs.
            Press(KeyCode.Escape);
            Assert.Equal(musicValue, PlayerPrefs.GetFloat("Volume Music"), 3);
            Assert.Equal(soundValue, PlayerPrefs.GetFloat("Volume Sounds"), 3);
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void GraphicsChangesApplyOnlyOnReturnAndAreSaved()
        {
            OpenSettings(2);
            // On the graphics tab, Down and Right show "Low" while the quality level stays 2. Two
            // more Downs and a Right change motion blur, and Return applies both: quality level 1,
            // MOTION BLUR saved as 0, camera motion blur off with antialiasing still on, and no
            // Apply object left.
            Press(KeyCode.DownArrow);
            Press(KeyCode.RightArrow);
            Assert.Equal("Low", Find<Text>("Quality Value").text);
            Assert.Equal(2, QualitySettings.GetQualityLevel());
            Press(KeyCode.DownArrow);
            Press(KeyCode.DownArrow);
            Press(KeyCode.RightArrow);
            Press(KeyCode.Return);
            Assert.Equal(1, QualitySettings.GetQualityLevel());
            Assert.Equal(0, PlayerPrefs.GetInt("MOTION BLUR"));
            Assert.False(Find<PostProcessingBehaviour>("Main Camera").profile.motionBlur.enabled);
            Assert.True(Find<PostProcessingBehaviour>("Main Camera").profile.antialiasing.enabled);
            Assert.False(GameObject.Find("Apply") != null);
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void ClickingAKeyRowRebindsItToTheNextKeyAndResetRestoresTheDefaults()
        {
            OpenSettings(1);
            // The controls tab lists 18 rows, and the USE row is picked out by its label.
            Assert.Equal(18, Object.FindObjectsOfType<KeyBindField>().Length);
            var row = Object.FindObjectsOfType<KeyBindField>().First(f => f.actionNameTextField.text == "USE");
            // A pointer-down puts the row into listening mode: its key text reads "Press a key",
            // and the Back handler stays disabled until a key is given.
            row.OnPointerDown(new PointerEventData());
            Run(0.1f);
            Assert.Equal("Press a key", row.keyIcon.keyNameUI.text);
            Assert.False(Find<MenuPadBack>("Back").enabled);
            // G is saved as "USE\tK:G" in the Bindings string and becomes Use's first binding.
            // Return then triggers the reset, which restores E and saves "USE\tK:E".
            Press(KeyCode.G);
            Assert.Equal("G", row.keyIcon.keyNameUI.text);
            Assert.True(Find<MenuPadBack>("Back").enabled);
            Assert.Contains("USE\tK:G", PlayerPrefs.GetString("Bindings"));
            Assert.Equal("G", PlayerActions.SetPlayerActions().Use.Bindings[0].Name);
            Press(KeyCode.Return);
            Assert.Equal("E", row.keyIcon.keyNameUI.text);
            Assert.Contains("USE\tK:E", PlayerPrefs.GetString("Bindings"));
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void AKeyReboundInThePauseMenuStartsTheNextWaveInPlaceOfTheOldOne()
        {
            // In the infinite scene, after 11 s, Escape opens the pause menu, Down and Return open
            // settings, and Tab reaches the controls tab where NEW WAVE is rebound to M.
            SceneManager.LoadScene("Zombie Scene Infinite");
            var waves = Object.FindObjectOfType<WaveController>();
            Run(11);
            Press(KeyCode.Escape);
            Run(0.3f);
            Press(KeyCode.DownArrow);
            Press(KeyCode.Return);
            Press(KeyCode.Tab);
            Object.FindObjectsOfType<KeyBindField>().First(f => f.actionNameTextField.text == "NEW WAVE").OnPointerDown(new PointerEventData());
            Press(KeyCode.M);
            // Escape leaves settings and Return resumes at time scale 1. N then starts no wave
            // within 7.5 s, so the wave stays 0, while M starts wave 1.
            Press(KeyCode.Escape);
            Press(KeyCode.Return);
            Assert.Equal(1f, Time.timeScale);
            Press(KeyCode.N);
            Run(7.5f);
            Assert.Equal(0, (int)waves.currentWave);
            Press(KeyCode.M);
            Run(7.5f);
            Assert.Equal(1, (int)waves.currentWave);
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void TheLeftHandedToggleSwapsThePadSticksAndTriggersAndBack()
        {
            OpenSettings(1);
            // PageDown reaches the left-handed toggle and Return flips it. LEFT-HANDED becomes 1,
            // Shoot's second binding becomes LeftTrigger, Left moves to the right stick, and the
            // left-handed pad picture replaces the right-handed one. A second Return restores 0
            // and RightTrigger.
            Press(KeyCode.PageDown);
            Press(KeyCode.Return);
            Assert.Equal(1, PlayerPrefs.GetInt("LEFT-HANDED"));
            Assert.Equal("LeftTrigger", PlayerActions._playerActions.Shoot.Bindings[1].Name);
            Assert.Equal("RightStickLeft", PlayerActions._playerActions.Left.Bindings[1].Name);
            Assert.True(GameObject.Find("Left-Handed Gamepad") != null);
            Assert.False(GameObject.Find("Right-Handed Gamepad") != null);
            Press(KeyCode.Return);
            Assert.Equal(0, PlayerPrefs.GetInt("LEFT-HANDED"));
            Assert.Equal("RightTrigger", PlayerActions._playerActions.Shoot.Bindings[1].Name);
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void TheControlTipsInGameFollowTheSavedHandedness()
        {
            // Under the default pref the right-handed tips show. With LEFT-HANDED set to 1, the
            // reloaded scene shows the left-handed tips instead.
            SceneManager.LoadScene("Zombie Scene");
            Run(0.2f);
            Assert.NotNull(GameObject.Find("Right-Handed Tips"));
            Assert.Null(GameObject.Find("Left-Handed Tips"));
            PlayerPrefs.SetInt("LEFT-HANDED", 1);
            SceneManager.LoadScene("Zombie Scene");
            Run(0.2f);
            Assert.NotNull(GameObject.Find("Left-Handed Tips"));
            Assert.Null(GameObject.Find("Right-Handed Tips"));
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void LanguageSwitchTranslatesTheSelectorAndTheKeyRows()
        {
            OpenSettings(0);
            // Two Downs reach the language row on the first tab. Right switches to Russian, after
            // which the controls tab's key rows show translated labels.
            Press(KeyCode.DownArrow);
            Press(KeyCode.DownArrow);
            Press(KeyCode.RightArrow);
            Assert.Equal("Russian", LeanLocalization.CurrentLanguage);
            Assert.Equal("Русский", Find<Text>("Language Value").text);
            Press(KeyCode.Tab);
            Assert.Contains(Object.FindObjectsOfType<KeyBindField>(), f => f.actionNameTextField.text == "ИСПОЛЬЗОВАТЬ");
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void EscapePausesTheGameAndItsSettingsApplySensitivityToTheCameraAndResumeUnpauses()
        {
            SceneManager.LoadScene("Zombie Scene");
            Run(1);
            // The player's input component is kept so its pause flag can be checked before and
            // after resuming.
            var input = GameObject.FindWithTag("Player").GetComponent<vShooterMeleeInput>();
            // Pausing sets the time scale to 0.0001 rather than 0 and mutes the wave music.
            Press(KeyCode.Escape);
            Run(0.3f);
            var music = Object.FindObjectOfType<WaveController>().music.GetComponent<AudioSource>();
            Assert.Equal(0.0001f, Time.timeScale);
            Assert.True(input.pause);
            Assert.Equal(0f, music.volume);
            // Down and Return open settings, Tab the controls tab, and PageUp reaches mouse
            // sensitivity; half a second of Right puts it between 53 and 57. Escape applies the
            // value to the camera and returns to the pause menu with Resume selected.
            Press(KeyCode.DownArrow);
            Press(KeyCode.Return);
            Press(KeyCode.Tab);
            Press(KeyCode.PageUp);
            Hold(KeyCode.RightArrow, 0.5f);
            float value = Find<Slider>("Mouse Sensitivity").value;
            Assert.InRange(value, 53, 57);
            Press(KeyCode.Escape);
            Assert.Equal(value, Object.FindObjectOfType<vThirdPersonCamera>().mouseSensitivity);
            Assert.True(PauseMenuOpen());
            Assert.Equal("> Resume", Find<Text>("Selected").text);
            // Resume restores time scale 1, clears the pause flag, brings the music back to 1 and
            // closes the pause menu.
            Press(KeyCode.Return);
            Assert.Equal(1f, Time.timeScale);
            Assert.False(input.pause);
            Assert.Equal(1f, music.volume);
            Assert.False(PauseMenuOpen());
            // Pausing again and choosing the third entry loads Main Menu with the time scale back
            // at 1.
            Press(KeyCode.Escape);
            Run(0.3f);
            Press(KeyCode.DownArrow);
            Press(KeyCode.DownArrow);
            Press(KeyCode.Return);
            Assert.Equal("Main Menu", Engine.currentScene);
            Assert.Equal(1f, Time.timeScale);
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void TheTableMenuMovesUpOrDownOntoTheLastItemOfAShorterRow()
        {
            // Three rows of 1, 3 and 2 items are built with Vertical and Horizontal inputs, then
            // reset so the test starts from row 0, item 0.
            var table = new GameObject("Table").AddComponent<TableMenu>();
            table.changeRowButton = new Invector.GenericInput("Vertical", "", "");
            table.changeItemButton = new Invector.GenericInput("Horizontal", "", "");
            table.audioSource = table.gameObject.AddComponent<AudioSource>();
            foreach (int length in new[] { 1, 3, 2 })
            {
                var row = new TableMenuRow();
                for (int i = 0; i < length; i++)
                {
                    var item = new GameObject("Cell").AddComponent<TableMenuItem>();
                    item.selectedImage = item.gameObject.AddComponent<Image>();
                    item.highlightImage = new GameObject("Highlight").AddComponent<Image>();
                    row.items.Add(item);
                }
                table.rows.Add(row);
            }
            table.ResetAllItems();
            // Down goes to row 1 item 0, and Right twice reaches item 2. Down then reaches row 2,
            // which has only items 0 and 1, so item 1 is selected. Up, Right and Up go to row 1
            // item 1, then item 2, then row 0's only item, 0.
            Press(KeyCode.DownArrow);
            Press(KeyCode.RightArrow);
            Press(KeyCode.RightArrow);
            Press(KeyCode.DownArrow);
            Assert.True(table.rows[2].items[1].selected);
            Press(KeyCode.UpArrow);
            Press(KeyCode.RightArrow);
            Press(KeyCode.UpArrow);
            Assert.True(table.rows[0].items[0].selected);
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void TheFreeCameraStandsStillWhileDisabledAndMovesOneStepAFrameWhenEnabledAgain()
        {
            // KeypadEnter and W are pressed and stay held. One 1/30 s step moves the camera 0.2
            // along z.
            var camera = new GameObject("Free Camera").AddComponent<CameraMove>();
            Engine.Press(KeyCode.KeypadEnter);
            Engine.Press(KeyCode.W);
            Engine.Step(1 / 30f);
            float z = camera.transform.position.z;
            Assert.Equal(0.2f, z, 3);
            // While disabled, 0.1 s of running leaves z unchanged. Once re-enabled, the next step
            // moves it exactly 0.2 again.
            camera.enabled = false;
            Run(0.1f);
            Assert.Equal(z, camera.transform.position.z, 3);
            camera.enabled = true;
            z = camera.transform.position.z;
            Engine.Step(1 / 30f);
            Assert.Equal(z + 0.2f, camera.transform.position.z, 3);
            Assert.Empty(Engine.errors);
        }

        /// <summary>
        /// The pause menu counts as open while OpenMainMenu's mainMenu object is active.
        /// </summary>
        static bool PauseMenuOpen() => Object.FindObjectOfType<OpenMainMenu>().mainMenu.activeSelf;
    }
}
