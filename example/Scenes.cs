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
    public static class Scenes
    {
        public static void Register()
        {
            Engine.RegisterScene("Main Menu", MainMenu);
            Engine.RegisterScene("Zombie Scene", () => ZombieScene(false));
            Engine.RegisterScene("Zombie Scene Infinite", () => ZombieScene(true));
        }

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

        static AudioSource Sound(string name, Transform parent)
        {
            return Obj(name, parent).AddComponent<AudioSource>();
        }

        static void MainMenu()
        {
            Obj("Main Camera", null, "MainCamera").AddComponent<Camera>();
            var menu = Obj("Game Modes");
            var loadLevel = menu.AddComponent<LoadLevel>();
            var modes = menu.AddComponent<GameModes>();
            modes.loadLevel = loadLevel;
            modes.nextGameMode = new GenericInput("RightArrow", "", "");
            modes.prevGameMode = new GenericInput("LeftArrow", "", "");
            modes.loadLevelButton = new GenericInput("Return", "", "");
            foreach (var level in new[] { "Zombie Scene", "Zombie Scene Infinite" })
            {
                var button = Obj(level, menu.transform);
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
            modes.gameModeButtons[0].blockImage.gameObject.SetActive(false);
        }

        public static void ZombieScene(bool hordeMode)
        {
            Obj("Main Camera", null, "MainCamera").AddComponent<Camera>();
            Obj("SteamManager").AddComponent<SteamManager>();
            var managers = Obj("Managers");
            managers.AddComponent<GameStatistics>();
            managers.AddComponent<PlayerData>();
            managers.AddComponent<UpgradeWeaponManager>();
            managers.AddComponent<SkillManager>();
            managers.AddComponent<SoundManager>();
            var weapons = managers.AddComponent<WeaponsManager>();
            weapons.weapons.Add(new WeaponData(1, 1, true));
            weapons.currentWeaponID = 1;
            var buildings = managers.AddComponent<BuildingManager>();
            Obj("Building Smart System").AddComponent<BuildingSmartSystem>();

            var player = Obj("Player", null, "Player");
            player.transform.position = new Vector3(0, 0, 0);
            player.AddComponent<CapsuleCollider>();
            player.AddComponent<Rigidbody>();
            var controller = player.AddComponent<vThirdPersonController>();
            player.AddComponent<vShooterMeleeInput>();
            var shooter = player.AddComponent<vShooterManager>();
            shooter.rWeapon = Obj("Handgun", player.transform).AddComponent<vShooterWeapon>();
            shooter.rWeapon.nameWeapon = "Handgun";
            shooter.rWeapon.ammoID = 1;
            shooter.rWeapon.clipSize = shooter.rWeapon.ammoCount = 12;
            shooter.rWeapon.minDamage = 20;
            shooter.rWeapon.maxDamage = 35;
            var ammo = player.AddComponent<vAmmoManager>();
            ammo.ammoListData = new vAmmoListData { ammos = new List<vAmmo> { new vAmmo { ammoID = 1, count = 60 } } };
            player.AddComponent<Invector.ItemManager.vItemManager>();
            player.AddComponent<Armor>();
            player.AddComponent<PlayerBonuses>();
            player.AddComponent<PlayerSounds>();
            player.AddComponent<PlayerSkillUpgrade>();

            var spawnRoot = Obj("Spawn Points");
            for (int i = 0; i < 6; i++)
            {
                var point = Obj("Spawn Point " + i, spawnRoot.transform, "SpawnPoints");
                point.transform.position = new Vector3(10 * (i - 3), 0, 30);
                point.AddComponent<BoxCollider>().isTrigger = true;
                point.AddComponent<SpawnPoint>();
            }

            var hud = Obj("HUD");
            hud.AddComponent<Canvas>();
            hud.AddComponent<CanvasGroup>();
            hud.AddComponent<Animator>();
            var messageWindow = Obj("Message Window", hud.transform, "Message window");
            var message = Obj("Message", null, "Untagged", false);
            message.AddComponent<CanvasGroup>();
            message.AddComponent<MessageItem>().value = Label("Message Text", message.transform);
            Engine.Prefab(message);

            var wave = Obj("Wave Controller", hud.transform, "Untagged", false);
            wave.AddComponent<Animator>();
            wave.AddComponent<CanvasGroup>();
            var waves = wave.AddComponent<WaveController>();
            waves.hordeMode = hordeMode;
            waves.leaderboardName = hordeMode ? "Horde Mode" : "Survival Mode";
            waves.statisticFieldName = hordeMode ? "BestHordeScore" : "BestSurvivalScore";
            waves.enemyTypes = new[] { new SpawnedObject { prefab = Zombie(), weight = 100, wave = 1 } };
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

            waves.buildMenu = Obj("Build Menu", hud.transform, "Untagged", false);
            waves.buildMenu.AddComponent<Canvas>();
            waves.buildMenu.AddComponent<CanvasGroup>();
            var buildTraps = waves.buildMenu.AddComponent<BuildTraps>();
            buildTraps.waveController = waves;
            buildTraps.audioSource = Sound("Build Sound", waves.buildMenu.transform);
            buildTraps.buildingIcon = Obj("Building Icon", waves.buildMenu.transform).AddComponent<Image>();
            Label("Building Amount", buildTraps.buildingIcon.transform);

            var pauseMenu = Obj("Pause Menu", hud.transform);
            pauseMenu.AddComponent<Canvas>();
            pauseMenu.AddComponent<CanvasGroup>();
            var openMainMenu = pauseMenu.AddComponent<OpenMainMenu>();
            openMainMenu.openMainMenu = new GenericInput("Escape", "", "");
            openMainMenu.waveController = waves;
            openMainMenu.mainMenu = Obj("Main Menu", pauseMenu.transform, "Untagged", false);
            openMainMenu.mainMenuCanvasGroup = openMainMenu.mainMenu.AddComponent<CanvasGroup>();
            openMainMenu.soundController = pauseMenu.AddComponent<MenuPadSoundController>();
            openMainMenu.soundController.audioSourceOpen = Sound("Menu Open Sound", pauseMenu.transform);
            openMainMenu.soundController.audioSourceClose = Sound("Menu Close Sound", pauseMenu.transform);
            waves.openMainMenu = openMainMenu;

            var training = Obj("Training", hud.transform).AddComponent<Training>();
            training.openMainMenu = openMainMenu;
            training.gameMenu = hud.GetComponent<CanvasGroup>();
            var fade = Obj("Fade Screen", null, "Untagged", false);
            fade.AddComponent<CanvasGroup>();
            training.fadeScreen = fade.AddComponent<FadeScreen>();
            waves.training = training;

            waves.resultMenu = Obj("Result Menu", hud.transform, "Untagged", false);
            waves.resultMenu.AddComponent<CanvasGroup>();
            wave.SetActive(true);
            fade.SetActive(true);
            controller.onDead.AddListener(dead => waves.StopWaves());
            Obj("Save Manager").AddComponent<SaveManager>();
        }

        static GameObject Zombie()
        {
            var zombie = Obj("Zombie", null, "Untagged", false);
            zombie.AddComponent<CapsuleCollider>();
            zombie.AddComponent<Rigidbody>();
            var ai = zombie.AddComponent<v_AIController>();
            ai.maxHealth = 100;
            var dead = zombie.AddComponent<ZombieDead>();
            var effects = zombie.AddComponent<EnemyEffects>();
            ai.onDead.AddListener(go => dead.EnemyDead());
            ai.onDead.AddListener(go => effects.Die());
            var head = Obj("Head", zombie.transform);
            head.transform.localPosition = new Vector3(0, 1.7f, 0);
            var part = head.AddComponent<EnemyDetachedParts>();
            part.aIController = ai;
            part.isHead = true;
            part.deathByHit = true;
            return Engine.Prefab(zombie);
        }
    }
}
