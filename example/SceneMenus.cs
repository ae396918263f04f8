/*
 * Builds the main menu and the pause menu as object trees in code, with pad-driven navigation,
 * menu sounds and a shared settings screen. MainMenu and PauseMenuPad follow the same order:
 * prepare the camera graphics, get a sound controller from MenusSounds, point menusSelected at a
 * new label, build the Settings subtree with MenusSettings, then fill a pad through MenusPad and
 * MenusItem. MenusItem reads menusSelected when it is called, so each builder must assign that
 * field before it creates any items. Moving between panels is done by closures that switch
 * GameObjects on and off and call the pause menu's own methods.
 */
using System.Collections.Generic;
using Invector;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.PostProcessing;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// Shared label that highlighted items write their name into. Each menu builder reassigns
        /// it before creating items, and each item keeps whichever label was current when MenusItem
        /// built it.
        /// </summary>
        static Text menusSelected;

        /// <summary>
        /// Builds the whole start menu on a fresh camera and a "Menu" root. Three views sit under
        /// that root: the Game Modes panel, Settings and the main pad, and only the pad is switched
        /// on at the end.
        /// </summary>
        static void MainMenu()
        {
            var camera = Obj("Main Camera", null, "MainCamera");
            camera.AddComponent<Camera>();
            MenusGraphics(camera);
            Obj("Language").AddComponent<SetLanguage>();
            var root = Obj("Menu");
            var sounds = MenusSounds(root.AddComponent<MenuPadSoundController>(), root.transform);
            var music = Sound("Menu Music", root.transform);
            var musicController = music.gameObject.AddComponent<AudioSourceController>();
            musicController.isMusic = true;
            musicController.audioSources.Add(music);
            var exit = root.AddComponent<ExitFromGame>();
            menusSelected = Label("Selected", root.transform);
            // Both variables are declared before they are filled because the closures below refer
            // to them. The closures read the variables only when they run, and by then both hold
            // the built objects.
            GameObject pad = null, settings = null;

            // GameModes uses the arrow keys to move between mode buttons and Return to start the
            // chosen level through the LoadLevel component assigned to it here.
            var menu = Obj("Game Modes", root.transform, "Untagged", false);
            var loadLevel = menu.AddComponent<LoadLevel>();
            var modes = menu.AddComponent<GameModes>();
            modes.loadLevel = loadLevel;
            modes.nextGameMode = new GenericInput("RightArrow", "", "");
            modes.prevGameMode = new GenericInput("LeftArrow", "", "");
            modes.loadLevelButton = new GenericInput("Return", "", "");
            // One button per level, in array order. Only "Zombie Scene Infinite" is flagged
            // modeBloked, so index 0 is open and index 1 is locked. Both sprites are created in
            // code and carry only a name.
            foreach (var level in new[] { "Zombie Scene", "Zombie Scene Infinite" })
            {
                var button = Obj(level, menu.transform);
                Label(level + " Label", button.transform).text = level;
                modes.gameModeButtons.Add(new GameModeButton
                {
                    nameLoadedLevel = level,
                    imageButton = button.AddComponent<Image>(),
                    blockImage = Obj("Lock", button.transform).AddComponent<Image>(),
                    modeBloked = level == "Zombie Scene Infinite",
                    selectedSprite = new Sprite { name = level + " selected" },
                    unSelectedSprite = new Sprite { name = level },
                });
            }
            // Index 0 is "Zombie Scene", which is not locked, so its lock image is hidden. Index 1
            // keeps its lock image and gets the unlock condition as text.
            modes.gameModeButtons[0].blockImage.gameObject.SetActive(false);
            Label("Locked", modes.gameModeButtons[1].blockImage.transform).text = "Locked: survive 10 waves";
            // Escape in this panel hides it and brings back the main pad.
            MenusBack(menu.transform, () => { menu.SetActive(false); pad.SetActive(true); });

            // Settings is built before the pad exists. Its back closure touches pad only when it
            // runs, so the order is safe as long as nobody presses back during this method.
            settings = MenusSettings(root.transform, sounds, () => { settings.SetActive(false); pad.SetActive(true); });
            pad = Obj("Main Pad", root.transform, "Untagged", false);
            // Vertical moves between pad items and Return activates the highlighted one.
            MenusPad(pad, sounds, "Vertical", "Return");
            MenusItem("Play", pad.transform, () => { pad.SetActive(false); menu.SetActive(true); });
            MenusItem("Settings", pad.transform, () => { pad.SetActive(false); settings.SetActive(true); });
            // ExitFromGame.Exit is passed directly as the listener, so activating "Exit" calls it
            // with no wrapper.
            MenusItem("Exit", pad.transform, exit.Exit);
            // The pad is switched on only after its three items are attached.
            pad.SetActive(true);
        }

        /// <summary>
        /// Builds the in-game pause menu on the existing MainCamera and the scene's pauseMenu. It
        /// reuses pauseMenu's own sound controller and mainMenu object instead of creating a new
        /// root. It also adds the pad control tips to the HUD.
        /// </summary>
        static void PauseMenuPad()
        {
            var camera = GameObject.FindWithTag("MainCamera");
            camera.AddComponent<vThirdPersonCamera>();
            MenusGraphics(camera);
            var main = pauseMenu.mainMenu;
            // Because MenusSounds fills the open and close sources only when they are null, any
            // open and close sources the pause menu's controller already holds are kept.
            var sounds = MenusSounds(pauseMenu.soundController, pauseMenu.transform);
            var loadLevel = pauseMenu.gameObject.AddComponent<LoadLevel>();
            var exit = pauseMenu.gameObject.AddComponent<ExitFromGame>();
            menusSelected = Label("Selected", main.transform);
            GameObject pad = null, settings = null;
            // Going back from Settings calls OpenMainPart(true), and opening Settings calls
            // OpenMainPart(false). These two calls must stay paired so the main part of the pause
            // menu reappears on return.
            settings = MenusSettings(main.transform, sounds, () => { settings.SetActive(false); pad.SetActive(true); pauseMenu.OpenMainPart(true); });
            pad = Obj("Pause Pad", main.transform, "Untagged", false);
            MenusPad(pad, sounds, "Vertical", "Return");
            MenusItem("Resume", pad.transform, pauseMenu.CloseMainMenu);
            MenusItem("Settings", pad.transform, () => { pad.SetActive(false); settings.SetActive(true); pauseMenu.OpenMainPart(false); });
            // The pause menu is closed before the load of "Main Menu" starts.
            MenusItem("Exit To Menu", pad.transform, () => { pauseMenu.CloseMainMenu(); loadLevel.StartLoadLevel("Main Menu"); });
            MenusItem("Exit", pad.transform, exit.Exit);
            pad.SetActive(true);
            // Both tip variants are built with the false flag passed to Obj. The ControlTips
            // component holds both objects, so it controls which one is shown.
            var tips = Obj("Control Tips", hud.transform);
            tips.AddComponent<CanvasGroup>();
            var controlTips = tips.AddComponent<ControlTips>();
            controlTips.leftHandedTips = Obj("Left-Handed Tips", tips.transform, "Untagged", false);
            controlTips.rightHandedTips = Obj("Right-Handed Tips", tips.transform, "Untagged", false);
            Label("Left-Handed Tip", controlTips.leftHandedTips.transform).text = "Pad: move with the right stick, shoot with the left trigger";
            Label("Right-Handed Tip", controlTips.rightHandedTips.transform).text = "Pad: move with the left stick, shoot with the right trigger";
        }

        /// <summary>
        /// The GraphicManager and the PostProcessingBehaviour are added to the same camera, and the
        /// behaviour is handed to the manager.
        /// </summary>
        static void MenusGraphics(GameObject camera)
        {
            camera.AddComponent<GraphicManager>().postProcessing = camera.AddComponent<PostProcessingBehaviour>();
        }

        /// <summary>
        /// Creates a "Menu Sounds" child with an AudioSourceController flagged as menu sound and
        /// returns the same controller it was given. The activate, highlight, selector and slider
        /// sources are always replaced. The open and close sources are created only when they are
        /// missing. All six sources are then registered with the AudioSourceController.
        /// </summary>
        static MenuPadSoundController MenusSounds(MenuPadSoundController sc, Transform parent)
        {
            var sounds = Obj("Menu Sounds", parent).AddComponent<AudioSourceController>();
            sounds.isMenuSound = true;
            sc.audioSourceActivate = Sound("Activate Sound", sounds.transform);
            sc.audioSourceHighlight = Sound("Highlight Sound", sounds.transform);
            sc.audioSourceSelector = Sound("Selector Sound", sounds.transform);
            sc.audioSourceSlider = Sound("Slider Sound", sounds.transform);
            sc.audioSourceOpen = sc.audioSourceOpen ?? Sound("Open Sound", sounds.transform);
            sc.audioSourceClose = sc.audioSourceClose ?? Sound("Close Sound", sounds.transform);
            // Chained assignment runs right to left, so all six clip fields hold one shared
            // AudioClip instance of length 0.2.
            sc.activateSound = sc.highlightSound = sc.openSound = sc.closeSound = sc.selectorSwitchSound = sc.sliderSwitchSound = new AudioClip { length = 0.2f };
            sounds.audioSources.AddRange(new[] { sc.audioSourceActivate, sc.audioSourceHighlight, sc.audioSourceSelector, sc.audioSourceSlider, sc.audioSourceOpen, sc.audioSourceClose });
            return sc;
        }

        /// <summary>
        /// Adds a MenuPad that moves between items with switchKey and activates with activateKey.
        /// The settings panels pass "None" as activateKey, and exitFromPanel is set to "None" on
        /// every pad built here.
        /// </summary>
        static MenuPad MenusPad(GameObject go, MenuPadSoundController sc, string switchKey, string activateKey)
        {
            var pad = go.AddComponent<MenuPad>();
            pad.soundController = sc;
            pad.gamePadSoundSwitchItem = true;
            pad.switchScrollItem = new GenericInput(switchKey, "", "");
            pad.activateItem = new GenericInput(activateKey, "", "");
            pad.exitFromPanel = new GenericInput("None", "", "");
            return pad;
        }

        /// <summary>
        /// Creates an image-backed row with a text label and a MenuPadItem. Highlighting the row
        /// writes "&gt; " plus its name into the selection label; for example, highlighting
        /// "Settings" shows "&gt; Settings". Slider and selector rows pass null for activate, so no
        /// activation listener is added for them.
        /// </summary>
        static MenuPadItem MenusItem(string name, Transform parent, UnityAction activate)
        {
            var go = Obj(name, parent);
            go.AddComponent<Image>();
            Label(name + " Label", go.transform).text = name;
            var item = go.AddComponent<MenuPadItem>();
            // The label is copied into a local variable so each item's closure keeps the label
            // that was current at build time. A closure reading the static field directly would
            // write to whatever label the most recent builder assigned.
            var selected = menusSelected;
            item.OnItemHighlighted.AddListener(() => selected.text = "> " + name);
            if (activate != null) item.OnItemActivate.AddListener(activate);
            return item;
        }

        /// <summary>
        /// Builds a key display from an Image, a KeyIcon with a LayoutElement, a text label
        /// carrying the given name, and a child "Key Image". It is used for the key binding field
        /// template and for the store's buy prompt.
        /// </summary>
        static KeyIcon MenusKeyIcon(Transform parent, string label)
        {
            var icon = Obj(label + " Icon", parent);
            icon.AddComponent<Image>();
            var keyIcon = icon.AddComponent<KeyIcon>();
            keyIcon.layoutElement = icon.AddComponent<LayoutElement>();
            keyIcon.keyNameUI = Label(label, icon.transform);
            keyIcon.keyNameUI.gameObject.AddComponent<LayoutElement>();
            keyIcon.keyNameUI.gameObject.AddComponent<RectTransform>();
            keyIcon.keyImageUI = Obj("Key Image", icon.transform).AddComponent<Image>();
            return keyIcon;
        }

        /// <summary>
        /// Creates a "Back" object whose Escape press raises OnBack, which invokes the supplied
        /// action.
        /// </summary>
        static MenuPadBack MenusBack(Transform parent, UnityAction back)
        {
            var button = Obj("Back", parent).AddComponent<MenuPadBack>();
            button.backButton = new GenericInput("Escape", "", "");
            button.OnBack.AddListener(back);
            return button;
        }

        /// <summary>
        /// Turns the widget on when its row is highlighted and off when the row is deactivated, so
        /// the widget is enabled only while its row is selected.
        /// </summary>
        static void MenusWidget(MenuPadItem row, Behaviour widget)
        {
            row.OnItemHighlighted.AddListener(() => widget.enabled = true);
            row.OnItemDeactivate.AddListener(() => widget.enabled = false);
        }

        /// <summary>
        /// Creates a row with no activate action and adds a Slider with maxValue 100 plus a
        /// MenuPadSlider driven by Horizontal. onValueChanged calls ChangeSliderValue first and
        /// then the optional change callback, in the order they are added.
        /// </summary>
        static Slider MenusSlider(Transform panel, string name, MenuPadSoundController sc, UnityAction<float> change = null)
        {
            var row = MenusItem(name, panel, null);
            var slider = row.gameObject.AddComponent<Slider>();
            slider.maxValue = 100;
            var pad = row.gameObject.AddComponent<MenuPadSlider>();
            pad.slider = slider;
            pad.sliderValue = Label(name + " Value", row.transform);
            pad.menuPadSoundController = sc;
            pad.changeValue = new GenericInput("Horizontal", "", "");
            slider.onValueChanged.AddListener(pad.ChangeSliderValue);
            if (change != null) slider.onValueChanged.AddListener(change);
            MenusWidget(row, pad);
            return slider;
        }

        /// <summary>
        /// Adds a selector of type T to a new row, driven by Horizontal, with a value label.
        /// needLocalization comes from localize, which is true unless the caller passes false.
        /// </summary>
        static T MenusSelector<T>(Transform panel, string name, MenuPadSoundController sc, bool localize = true) where T : MenuPadSelector
        {
            var row = MenusItem(name, panel, null);
            var selector = row.gameObject.AddComponent<T>();
            selector.valueUI = Label(name + " Value", row.transform);
            selector.menuPadSoundController = sc;
            selector.needLocalization = localize;
            selector.changeValue = new GenericInput("Horizontal", "", "");
            // Graphics selectors are switched by their own ActivateSelector and DeactivateSelector
            // methods instead of the enable toggle that MenusWidget uses.
            if (selector is MenuPadSelectorGraphics graphics)
            {
                row.OnItemHighlighted.AddListener(graphics.ActivateSelector);
                row.OnItemDeactivate.AddListener(graphics.DeactivateSelector);
            }
            else MenusWidget(row, selector);
            return selector;
        }

        /// <summary>
        /// Builds the Settings screen: a GameSettings component, a back button, a tab bar pad
        /// switched with Tab, and three panels (Game, Graphics, Controls). The tab items created at
        /// the end open and close these panels. It returns the Settings root so the caller can show
        /// and hide it.
        /// </summary>
        static GameObject MenusSettings(Transform parent, MenuPadSoundController sc, UnityAction back)
        {
            var settings = Obj("Settings", parent, "Untagged", false);
            var game = settings.AddComponent<GameSettings>();
            var backButton = MenusBack(settings.transform, back);
            var tabs = Obj("Settings Tabs", settings.transform);
            var tabPad = MenusPad(tabs, sc, "Tab", "None");
            // The tab bar has no activate key ("None"), and both flags on its pad are set to true.
            tabPad.activateItemWithSwitch = tabPad.firstItemActivateOnStart = true;

            var gamePanel = Obj("Game Settings", settings.transform, "Untagged", false);
            var soundMenu = gamePanel.AddComponent<SoundMenu>();
            MenusPad(gamePanel, sc, "Vertical", "None");
            // Volume changes go to SoundMenu (SetMusicVolum and SetSoundVolum) in addition to the
            // slider's own handler.
            game.musicSlider = MenusSlider(gamePanel.transform, "Music Volume", sc, soundMenu.SetMusicVolum);
            game.soundSlider = MenusSlider(gamePanel.transform, "Sound Volume", sc, soundMenu.SetSoundVolum);
            game.languageSelector = MenusSelector<MenuPadSelectorSettings>(gamePanel.transform, "Language", sc);
            game.languageSelector.OnValueChange.AddListener(game.SetLanguage);

            var graphicsPanel = Obj("Graphics Settings", settings.transform, "Untagged", false);
            var graphics = graphicsPanel.AddComponent<GraphicSettings>();
            graphics.applyGraphicSettings = new GenericInput("Return", "", "");
            MenusPad(graphicsPanel, sc, "Vertical", "None");
            // The resolution selector is the only one built with localize set to false.
            graphics.resolutions = MenusSelector<MenuPadSelectorResolution>(graphicsPanel.transform, "Resolution", sc, false);
            graphics.graphicsQualitySelector = MenusSelector<MenuPadSelectorQuality>(graphicsPanel.transform, "Quality", sc);
            graphics.displayModeSelector = MenusSelector<MenuPadSelectorQuality>(graphicsPanel.transform, "Display Mode", sc);
            graphics.motionBlurSelector = MenusSelector<MenuPadSelectorQuality>(graphicsPanel.transform, "Motion Blur", sc);
            graphics.antiAliacingSelector = MenusSelector<MenuPadSelectorQuality>(graphicsPanel.transform, "Anti-Aliasing", sc);
            graphics.VSYNCSelector = MenusSelector<MenuPadSelectorQuality>(graphicsPanel.transform, "VSync", sc);
            // includeInactive is true, so every MenuPadSelectorGraphics component under the panel
            // is found even on objects that are not active. Each one gets the same
            // GraphicSettings.
            foreach (var selector in graphicsPanel.GetComponentsInChildren<MenuPadSelectorGraphics>(true)) selector.graphicSettings = graphics;
            graphics.graphicsQualityValue.AddRange(new[] { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" });
            graphics.displayModeValue.AddRange(new[] { "Windowed", "Fullscreen" });
            // Motion blur, anti-aliasing and VSync each get their own "Off"/"On" list, while
            // quality gets six levels and display mode gets two.
            foreach (var values in new[] { graphics.motionBlurValue, graphics.antiAliacingValue, graphics.VSYNCValue }) values.AddRange(new[] { "Off", "On" });
            graphics.applyButton = Obj("Apply", graphicsPanel.transform, "Untagged", false);
            Label("Apply Label", graphics.applyButton.transform).text = "Return: apply";

            // PageDown and PageUp switch sub-panels. Each loop pass adds one tab image and one
            // panel, so buttonsChangePanel[i] pairs with panels[i].
            var controls = Obj("Controls Settings", settings.transform, "Untagged", false);
            var controlPanel = controls.AddComponent<ControlPanel>();
            controlPanel.soundController = sc;
            controlPanel.nextPanelButton = new GenericInput("PageDown", "", "");
            controlPanel.prevPanelButton = new GenericInput("PageUp", "", "");
            foreach (var name in new[] { "Keyboard", "Gamepad", "Sensitivity" })
            {
                var button = Obj(name + " Tab", controls.transform).AddComponent<Image>();
                Label(name + " Tab Label", button.transform).text = name;
                controlPanel.buttonsChangePanel.Add(button);
                controlPanel.panels.Add(Obj(name, controls.transform, "Untagged", false));
            }

            // panels[0] is "Keyboard" because of the loop order above.
            var keys = controlPanel.panels[0];
            var bindings = keys.AddComponent<KeyBindingMain>();
            MenusPad(keys, sc, "Vertical", "Return");
            MenusItem("Reset Bindings", keys.transform, bindings.ResetBindings);
            bindings.containerKeyBindFields = Obj("Key Bindings", keys.transform);
            bindings.blockImage = Obj("Block", keys.transform, "Untagged", false);
            bindings.scrollrect = keys.AddComponent<ScrollRect>();
            bindings.controlPanel = controlPanel;
            bindings.backButton = backButton;
            // These four action names are put into ignoreActions.
            bindings.ignoreActions.AddRange(new[] { "ROTATE LEFT", "ROTATE RIGHT", "ROTATE UP", "ROTATE DOWN" });
            // The key binding row is built as a template with no parent. Engine.Prefab's result
            // becomes keyBindFieldPrefab, from which KeyBindingMain can create its rows.
            var field = Obj("Key Bind Field", null, "Untagged", false);
            var bindField = field.AddComponent<KeyBindField>();
            bindField.backgroundImage = field.AddComponent<Image>();
            bindField.actionNameTextField = Label("Action", field.transform);
            bindField.keyIcon = MenusKeyIcon(field.transform, "Key");
            bindings.keyBindFieldPrefab = Engine.Prefab(field);

            // panels[1] is "Gamepad". Return flips the toggle, and each value change calls
            // SetHandLeftedGamePad.
            var gamepad = controlPanel.panels[1];
            var gamepadPanel = gamepad.AddComponent<GamepadPanel>();
            gamepadPanel.leftHandedGamepadImage = Obj("Left-Handed Gamepad", gamepad.transform);
            Label("Left-Handed Label", gamepadPanel.leftHandedGamepadImage.transform).text = "Left-handed gamepad";
            gamepadPanel.rightHandedGamepadImage = Obj("Right-Handed Gamepad", gamepad.transform);
            Label("Right-Handed Label", gamepadPanel.rightHandedGamepadImage.transform).text = "Right-handed gamepad";
            gamepadPanel.toggle = gamepad.AddComponent<MenuPadToggle>();
            gamepadPanel.toggle.changeValueToggle = new GenericInput("Return", "", "");
            gamepadPanel.toggle.toggle = gamepad.AddComponent<Toggle>();
            gamepadPanel.toggle.toggle.onValueChanged.AddListener(gamepadPanel.SetHandLeftedGamePad);

            // panels[2] is "Sensitivity". Chained assignments make GameSettings and
            // SensitivityPanel hold the same slider and selector instances, while camera smoothing
            // exists only on SensitivityPanel.
            var sensitivity = controlPanel.panels[2];
            var sensitivityPanel = controlPanel.sensitivityPanel = sensitivity.AddComponent<SensitivityPanel>();
            MenusPad(sensitivity, sc, "Vertical", "None");
            game.mouseSensitivitySlider = sensitivityPanel.mouseSensitivitySlider = MenusSlider(sensitivity.transform, "Mouse Sensitivity", sc);
            game.controllerSensitivitySlider = sensitivityPanel.controllerSensitivitySlider = MenusSlider(sensitivity.transform, "Controller Sensitivity", sc);
            sensitivityPanel.cameraSmoothingSlider = MenusSlider(sensitivity.transform, "Camera Smoothing", sc);
            game.invertSelector = sensitivityPanel.invertSelector = MenusSelector<MenuPadSelectorSettings>(sensitivity.transform, "Invert Y", sc);
            game.invertValue = sensitivityPanel.invertValue = new List<string> { "Off", "On" };

            // tabPanels, inits and the names array below are parallel by index. Controls has no
            // init action.
            var tabPanels = new[] { gamePanel, graphicsPanel, controls };
            var inits = new UnityAction[] { game.InitGameSettings, graphics.InitGraphicSettings, null };
            for (int i = 0; i < tabPanels.Length; i++)
            {
                // A new local per iteration gives each closure its own panel. Capturing
                // tabPanels[i] through the loop variable would make every closure read the final
                // value of i.
                var panel = tabPanels[i];
                // For example, at i = 1 the "Graphics" tab shows graphicsPanel on activate, hides
                // it and calls graphics.Close on deactivate, and runs InitGraphicSettings on
                // OnInit.
                var tab = MenusItem(new[] { "Game", "Graphics", "Controls" }[i], tabs.transform, () => panel.SetActive(true));
                tab.keepActivatedState = true;
                tab.OnItemDeactivate.AddListener(() => panel.SetActive(false));
                if (panel == graphicsPanel) tab.OnItemDeactivate.AddListener(graphics.Close);
                if (inits[i] != null) tab.OnInit.AddListener(inits[i]);
            }
            return settings;
        }
    }
}
