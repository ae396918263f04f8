/*
 * Registers the game's scenes by name and builds the zombie scene in code. Small helpers create
 * named, tagged objects under a parent. ZombieScene adds the camera and managers, the player, six
 * spawn points and the HUD with its wave controller, pause menu and training, then calls the
 * builders for weapons, store, build mode, workbench, perks and results. The static fields carry
 * the player, HUD, wave controller and pause menu from ZombieScene to those builders, so they are
 * assigned before the builders run. The wave controller, fade screen and save manager stay
 * inactive until their references are set, and are then switched on.
 */
using System.Collections.Generic;
using Invector;
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The scenes the game loads by name, built as the engine's scene files would: objects with the
    /// game's own components, joined by inspector references, tags and event listeners.
    /// </summary>
    public static partial class Scenes
    {
        /// <summary>
        /// Set by ZombieScene and read by the other builders of this partial class. They hold the
        /// objects of the most recently built scene.
        /// </summary>
        static GameObject player, hud;
        static WaveController waves;
        static OpenMainMenu pauseMenu;

        /// <summary>
        /// Both zombie scenes run the same builder, and only the horde flag differs between them.
        /// </summary>
        public static void Register()
        {
            Engine.RegisterScene("Main Menu", MainMenu);
            Engine.RegisterScene("Zombie Scene", () => ZombieScene(false));
            Engine.RegisterScene("Zombie Scene Infinite", () => ZombieScene(true));
        }

        /// <summary>
        /// The tag is set before the object is activated or parented. SetParent with
        /// worldPositionStays false keeps the default local transform, so the child sits at its
        /// parent's origin.
        /// </summary>
        public static GameObject Obj(string name, Transform parent = null, string tag = "Untagged", bool active = true)
        {
            var go = new GameObject(name) { tag = tag };
            go.SetActive(active);
            if (parent != null) go.transform.SetParent(parent, false);
            return go;
        }

        public static Text Label(string name, Transform parent)
        {
            return Obj(name, parent).AddComponent<Text>();
        }

        /// <summary>
        /// The position is set after parenting and is a world position, so the trigger lands at the
        /// same spot whatever the parent's transform is.
        /// </summary>
        static GameObject Trigger(string name, Transform parent, Vector3 position, string tag = "Untagged")
        {
            var go = Obj(name, parent, tag);
            go.transform.position = position;
            go.AddComponent<BoxCollider>().isTrigger = true;
            return go;
        }

        public static AudioSource Sound(string name, Transform parent)
        {
            return Obj(name, parent).AddComponent<AudioSource>();
        }

        public static void ZombieScene(bool hordeMode)
        {
            Obj("Main Camera", null, "MainCamera").AddComponent<Camera>();
            Obj("SteamManager").AddComponent<SteamManager>();
            Obj("Managers").AddComponent<BuildingManager>();
            Obj("Building Smart System").AddComponent<BuildingSmartSystem>();

            player = Obj("Player", null, "Player");
            player.transform.position = new Vector3(0, 0, 0);
            player.AddComponent<CapsuleCollider>();
            player.AddComponent<Rigidbody>();
            var controller = player.AddComponent<vThirdPersonController>();
            player.AddComponent<vShooterMeleeInput>();
            player.AddComponent<vShooterManager>();
            player.AddComponent<vAmmoManager>();
            player.AddComponent<Invector.ItemManager.vItemManager>();
            player.AddComponent<Armor>();
            player.AddComponent<PlayerBonuses>();
            player.AddComponent<PlayerSounds>();
            player.AddComponent<PlayerSkillUpgrade>();

            var spawnRoot = Obj("Spawn Points");
            for (int i = 0; i < 6; i++)
            {
                // x is 10 * (i - 3), giving -30, -20, -10, 0, 10 and 20 along z = 30.
                Trigger("Spawn Point " + i, spawnRoot.transform, new Vector3(10 * (i - 3), 0, 30), "SpawnPoints").AddComponent<SpawnPoint>();
            }

            hud = Obj("HUD");
            hud.AddComponent<Canvas>();
            hud.AddComponent<CanvasGroup>();
            hud.AddComponent<Animator>();
            var messageWindow = Obj("Message Window", hud.transform, "Message window");
            // Built without a parent and left inactive. The same object is also assigned to
            // waves.messagePrefabPoint below.
            var message = Obj("Message", null, "Untagged", false);
            message.AddComponent<CanvasGroup>();
            message.AddComponent<MessageItem>().value = Label("Message Text", message.transform);
            Engine.Prefab(message);

            // Kept inactive while its fields are filled. Unity runs Awake and OnEnable on its
            // components only when the object is activated near the end of this method.
            var wave = Obj("Wave Controller", hud.transform, "Untagged", false);
            wave.AddComponent<Animator>();
            wave.AddComponent<CanvasGroup>();
            waves = wave.AddComponent<WaveController>();
            waves.hordeMode = hordeMode;
            waves.leaderboardName = hordeMode ? "Horde Mode" : "Survival Mode";
            waves.statisticFieldName = hordeMode ? "BestHordeScore" : "BestSurvivalScore";
            waves.enemyTypes = Enemies();
            // Thirty waves, with index 0 for wave 1. The cap on zombies present at once is 2 + i /
            // 3 in integer math: 2 at wave 1, 3 at wave 3, 12 at wave 30. The wave total is 2 + i:
            // 3 at wave 1, 32 at wave 30.
            for (int i = 1; i <= 30; i++)
            {
                waves.maxZombiesOnScene.Add(2 + i / 3);
                waves.numberOfZombiesInWave.Add(2 + i);
            }
            waves.currentWaveUI = Label("Wave", hud.transform);
            waves.enemiesToEndWaveUI = Label("Enemies Left", hud.transform);
            waves.waveInfoUI = Label("Wave Info", hud.transform);
            waves.doors = new[] { Obj("Door Left").AddComponent<Animator>(), Obj("Door Right").AddComponent<Animator>() };
            waves.mainStatue = Obj("Main Statue").AddComponent<Animator>();
            waves.mainStatueAudioSource = waves.mainStatue.gameObject.AddComponent<AudioSource>();
            waves.blockShop = Obj("Block Shop");
            // Created inactive. Workbench and Perks parent their triggers to it.
            waves.storeRoom = Obj("Store Room", null, "Untagged", false);
            waves.storeTriggers = Obj("Store Triggers", null, "Untagged", false);
            waves.audioSource = Sound("Wave Sound", wave.transform);
            waves.ambientAudioSourceGameplay = Sound("Ambient Gameplay", wave.transform);
            waves.ambientAudioSourceResult = Sound("Ambient Result", wave.transform);
            waves.messagePrefabPoint = message;
            waves.tutorialStartGO = Obj("Tutorial Start", hud.transform);
            waves.music = Obj("Music");
            var musicSource = waves.music.AddComponent<AudioSource>();
            var musicController = waves.music.AddComponent<AudioSourceController>();
            musicController.isMusic = true;
            musicController.audioSources.Add(musicSource);

            var pause = Obj("Pause Menu", hud.transform);
            pause.AddComponent<Canvas>();
            pause.AddComponent<CanvasGroup>();
            pauseMenu = pause.AddComponent<OpenMainMenu>();
            pauseMenu.openMainMenu = new GenericInput("Escape", "", "");
            pauseMenu.waveController = waves;
            pauseMenu.mainMenu = Obj("Main Menu", pause.transform, "Untagged", false);
            pauseMenu.mainMenuCanvasGroup = pauseMenu.mainMenu.AddComponent<CanvasGroup>();
            pauseMenu.soundController = pause.AddComponent<MenuPadSoundController>();
            pauseMenu.soundController.audioSourceOpen = Sound("Menu Open Sound", pause.transform);
            pauseMenu.soundController.audioSourceClose = Sound("Menu Close Sound", pause.transform);
            // The wave controller and the pause menu now each hold a reference to the other.
            waves.openMainMenu = pauseMenu;
            PauseMenuPad();

            var training = Obj("Training", hud.transform).AddComponent<Training>();
            training.openMainMenu = pauseMenu;
            training.gameMenu = hud.GetComponent<CanvasGroup>();
            var fade = Obj("Fade Screen", null, "Untagged", false);
            fade.AddComponent<CanvasGroup>();
            training.fadeScreen = fade.AddComponent<FadeScreen>();
            waves.training = training;

            // Must come after the assignments above, because Workbench and Perks read
            // waves.storeRoom and pauseMenu.
            Weapons();
            Store();
            BuildMode();
            Workbench();
            Perks();
            Results();
            wave.SetActive(true);
            fade.SetActive(true);
            // The player's death stops the waves.
            controller.onDead.AddListener(dead => waves.StopWaves());
            // Created inactive so the trap list is assigned before Awake runs on its components.
            var save = Obj("Save Manager", null, "Untagged", false).AddComponent<SaveManager>();
            save.traps = trapData;
            save.gameObject.SetActive(true);
        }
    }
}
