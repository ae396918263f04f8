/*
 * Builds the trap-building part of a scene: a build menu under the HUD, a circular wheel with one
 * item per trap, ghost and real prefabs for five traps, a repair window, and repair support on the
 * player. BuildMode relies on the class's waves, hud, player, pauseMenu and storeTraps fields,
 * which must be set before it runs. BuildTrap creates the shared body of every trap and records it
 * in trapData. TurretParts, FlamethrowerParts, SpinnerParts and GrinderParts then add the
 * behaviour for each kind by index, before the traps are turned into prefabs. Layer constants link
 * colliders to the masks of the components that scan for them.
 */
using System.Collections.Generic;
using Invector;
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// The numbers serve both as an object's layer and, shifted, as a mask: TrapLayer 9 becomes
        /// 1 &lt;&lt; 9 = 512, FloorLayer 8 becomes 256 and EnemyLayer 10 becomes 1024.
        /// </summary>
        public const int FloorLayer = 8, TrapLayer = 9, EnemyLayer = 10;
        /// <summary>
        /// The order matters. Index i picks the wheel item, ghost, trap and store entry, and
        /// indices 0 to 4 are handed to the turret, flamethrower, spinner, grinder and fence
        /// helpers.
        /// </summary>
        public static readonly string[] trapNames = { "Turret", "Flamethrower", "Deadly Spinner", "Zombie Grinder", "Barricade" };
        /// <summary>
        /// Gets one entry per trap built by BuildTrap, holding its name and its template object.
        /// </summary>
        static List<LoadTrapData> trapData = new List<LoadTrapData>();

        static void BuildMode()
        {
            // The list is started over, so running BuildMode again does not keep the previous
            // build's traps.
            trapData = new List<LoadTrapData>();
            GameObject.Find("Building Smart System").GetComponent<BuildingSmartSystem>().floorLayers = 1 << FloorLayer;

            var menu = waves.buildMenu = Obj("Build Menu", hud.transform, "Untagged", false);
            menu.AddComponent<Canvas>();
            menu.AddComponent<CanvasGroup>();
            var build = menu.AddComponent<BuildTraps>();
            build.waveController = waves;
            build.audioSource = Sound("Build Sound", menu.transform);
            // Only objects on the trap layer count as buildings for BuildTraps.
            build.buildingLayrs = 1 << TrapLayer;
            build.buildingIcon = Obj("Building Icon", menu.transform).AddComponent<Image>();
            build.buildingIcon.gameObject.AddComponent<CanvasGroup>();
            build.buildingAmount = Label("Building Amount", build.buildingIcon.transform);
            build.buildingTipsGO = Obj("Building Tips", menu.transform);
            build.buildingTipsGO.AddComponent<CanvasGroup>();
            // Two pad icons are built, one for each handedness: LB for the right-handed layout and
            // RB for the left-handed one. The host prints their shown or hidden state.
            foreach (bool leftHanded in new[] { false, true })
            {
                var padIcon = Obj(leftHanded ? "Trap Wheel Pad RB" : "Trap Wheel Pad LB", build.buildingTipsGO.transform);
                padIcon.AddComponent<Image>();
                padIcon.AddComponent<PadIconLeftRight>().left_handedIcon = leftHanded;
            }
            build.enterToBuildMod = Obj("Enter Build Mode Tip", menu.transform).AddComponent<CanvasGroup>();
            build.startNewWave = Obj("Start New Wave Tip", menu.transform).AddComponent<CanvasGroup>();
            // The building floor is a collider on the floor layer, which is the mask given to the
            // smart building system above.
            build.buildingFloor = Obj("Building Floor", null, "Untagged", false);
            build.buildingFloor.layer = FloorLayer;
            build.buildingFloor.transform.position = new Vector3(0, -0.5f, 15);
            // Centred at y -0.5 with height 1, the box's top sits at y 0; its 80 by 60 size
            // centred at z 15 spans x -40 to 40 and z -15 to 45.
            build.buildingFloor.AddComponent<BoxCollider>().size = new Vector3(80, 1, 60);

            var wheel = Obj("Build Wheel", menu.transform, "Untagged", false);
            var circular = wheel.AddComponent<CircularMenu>();
            circular.audioSource = Sound("Wheel Sound", wheel.transform);
            circular.openMenuSound = new AudioClip();
            circular.cameraUI = Camera.main;
            circular.activateMenuItem = new GenericInput("Mouse0", "A", "A");
            circular.horizontalStick = new GenericInput("RightAnalogHorizontal", "RightAnalogHorizontal", "RightAnalogHorizontal");
            circular.verticalStick = new GenericInput("RightAnalogVertical", "RightAnalogVertical", "RightAnalogVertical");
            circular.SetKeyboard(true);
            // The opener starts disabled, so the wheel cannot be opened until something enables
            // it.
            var open = menu.AddComponent<OpenCircularMenu>();
            open.enabled = false;
            open.circularMenu = wheel;
            open.openMainMenu = pauseMenu;
            open.canvasGroup = wheel.AddComponent<CanvasGroup>();
            open.fadeTime = 0.1f;
            open.openMenuEvent = new UnityEvent();
            open.closeMenuEvent = new UnityEvent();
            open.fade1_CompleteMenuEvent = new UnityEvent();
            open.fade0_CompleteMenuEvent = new UnityEvent();
            // Opening and closing the wheel tell BuildTraps whether the menu is open.
            open.openMenuEvent.AddListener(() => build.CircularMenuIsOpen(true));
            open.closeMenuEvent.AddListener(() => build.CircularMenuIsOpen(false));
            // The close happens only once the fade to zero has finished, not when the close event
            // fires.
            open.fade0_CompleteMenuEvent.AddListener(open.CloseMenu);

            var ghosts = new GameObject[5];
            var traps = new GameObject[5];
            for (int i = 0; i < 5; i++)
            {
                var item = Obj(trapNames[i] + " Item", wheel.transform);
                // Items are laid out 100 units apart on x (100, 200 ... 500), and each has an 80
                // by 80 collider, so a gap of 20 separates neighbours.
                item.transform.localPosition = new Vector3(100 * (i + 1), 0, 0);
                item.AddComponent<Image>();
                item.AddComponent<Collider2D>().size = new Vector2(80, 80);
                var button = item.AddComponent<CircularItemBuilding>();
                button.nameItem = trapNames[i];
                button.normalSprite = new Sprite();
                button.highlightedSprite = new Sprite();
                button.emptySprite = new Sprite();
                button.amountUI = Label(trapNames[i] + " Stock", item.transform);
                circular.buttons.Add(button);
                build.builingImages.Add(new Sprite());
                ghosts[i] = Engine.Prefab(Obj(trapNames[i] + " Ghost", null, "Untagged", false));
                // Each trap's health comes from the store entry with the same name.
                traps[i] = BuildTrap(trapNames[i], System.Array.Find(storeTraps, t => t.name == trapNames[i]).health);
            }
            TurretParts(traps[0]);
            FlamethrowerParts(traps[1]);
            SpinnerParts(traps[2]);
            GrinderParts(traps[3]);
            // The barricade gets a trigger box placed 1.5 units ahead of it and 1.2 up, carrying a
            // Fence pointed back at the trap.
            var fence = BuildTrigger(traps[4], "Fence Trigger", new Vector3(0, 1.2f, 1.5f), new Vector3(2, 1, 1));
            fence.AddComponent<Fence>().target = traps[4].transform;
            // Building slots 3 and 4 take index 3 (Zombie Grinder) and index 2 (Deadly Spinner),
            // so slot order differs from trapNames order. Each slot's ghost and trap still come
            // from the same index.
            build.ghostPrefabBuilding1 = ghosts[0];
            build.ghostPrefabBuilding2 = ghosts[1];
            build.ghostPrefabBuilding3 = ghosts[3];
            build.ghostPrefabBuilding4 = ghosts[2];
            build.ghostPrefabBuilding5 = ghosts[4];
            // The prefabs are made only after the per-kind helpers above, so each one includes its
            // turret, flame, spinner, grinder or fence parts.
            build.trapPrefabBuilding1 = Engine.Prefab(traps[0]);
            build.trapPrefabBuilding2 = Engine.Prefab(traps[1]);
            build.traptPrefabBuilding3 = Engine.Prefab(traps[3]);
            build.traptPrefabBuilding4 = Engine.Prefab(traps[2]);
            build.traptPrefabBuilding5 = Engine.Prefab(traps[4]);

            // The player's menu opener is added only when it is missing, so an existing one keeps
            // its settings.
            if (!player.GetComponent<OpenCircularMenu>())
            {
                var weaponWheel = player.AddComponent<OpenCircularMenu>();
                weaponWheel.openMainMenu = pauseMenu;
                weaponWheel.blockMenu = true;
            }
            var window = Obj("Repair Trap Window", hud.transform, "Untagged", false).AddComponent<RepairTrapInfoWindow>();
            window.trapName = Label("Repair Trap Name", window.transform);
            window.durabilityValueUI = Label("Trap Durability", window.transform);
            window.priceRepairValueUI = Label("Repair Price", window.transform);
            // The player's repair scan uses the trap layer mask, which matches the layer BuildTrap
            // gives every trap, and is bound to E on the keyboard.
            var repair = player.AddComponent<RepairTrapPlayer>();
            repair.masksBuilding = 1 << TrapLayer;
            repair.repairTrapInfoWindow = window;
            repair.audioSource = Sound("Repair Sound", player.transform);
            repair.repairSound = new AudioClip();
            repair.notEnoughMoney = new AudioClip();
            repair.repairTrap = new GenericInput("E", "B", "B");
        }

        /// <summary>
        /// Creates the parts shared by every trap: trap layer, body collider, health, death blast,
        /// debris, repair collider, upgrade slot and electric end point. It also records the trap
        /// in trapData.
        /// </summary>
        static GameObject BuildTrap(string name, int health)
        {
            var trap = Obj(name, null, "Untagged", false);
            trap.layer = TrapLayer;
            var box = trap.AddComponent<BoxCollider>();
            box.center = new Vector3(0, 1, 0);
            // Centred at y 1 with height 1.6, the body box spans y 0.2 to 1.8.
            box.size = new Vector3(1, 1.6f, 1);
            var healthTrap = trap.AddComponent<HealthTrap>();
            healthTrap.trapName = name;
            // Maximum and current health both start at the store value, so a new trap is at full
            // durability.
            healthTrap.maxHealth = healthTrap.currentHealth = health;
            healthTrap.damageDelay = 0.5f;
            healthTrap.buildAudioGO = Sound(name + " Build Sound", trap.transform).gameObject;
            // The death effect is a radius-3 blast turned into a prefab.
            healthTrap.deadEffect = Engine.Prefab(Blast(name + " Explosion", 3));
            healthTrap.trapParts = Obj(name + " Debris", trap.transform, "Untagged", false);
            healthTrap.trapParts.AddComponent<MeshRenderer>();
            var repair = trap.AddComponent<RepairTrapCollider>();
            repair.healthTrap = healthTrap;
            repair.repairIcon = Obj("Repair Icon", trap.transform, "Untagged", false);
            // A repair costs 100 and gives 20 survival points.
            repair.repairPrice = 100;
            repair.survivalPointsForRepair = 20;
            trap.AddComponent<WeaponUpgrade>();
            Obj("Electric End Point", trap.transform).AddComponent<ElecticZombieEndPoin>().transform.localPosition = new Vector3(0, 1, 0);
            trapData.Add(new LoadTrapData { trapName = name, prefab = trap });
            return trap;
        }

        // A blast that kills the enemies it catches, credited to its ExplosionTrigger's attacker, and then clears.
        static GameObject Blast(string name, float radius, Transform parent = null)
        {
            // The blast removes itself after three seconds.
            var blast = Obj(name, parent, "Untagged", false);
            var sphere = blast.AddComponent<SphereCollider>();
            sphere.isTrigger = true;
            sphere.radius = radius;
            blast.AddComponent<ExplosionTrigger>();
            blast.AddComponent<vDestroyGameObject>().delay = 3;
            return blast;
        }

        /// <summary>
        /// Adds a named child with a trigger box placed in the parent's local space, so the trigger
        /// moves and turns with that parent.
        /// </summary>
        static GameObject BuildTrigger(GameObject trap, string name, Vector3 center, Vector3 size)
        {
            var go = Obj(name, trap.transform);
            var box = go.AddComponent<BoxCollider>();
            box.isTrigger = true;
            box.center = center;
            box.size = size;
            return go;
        }

        static void TurretParts(GameObject trap)
        {
            var turret = trap.AddComponent<Turret>();
            turret.towerTurret = Obj("Tower", trap.transform);
            turret.muzzleFlash = Obj("Muzzle Flash", turret.towerTurret.transform, "Untagged", false);
            // The turret looks only for the enemy layer, within 8 units, and its gun's range is
            // also 8, so anything it can see is in reach.
            turret.characterMask = 1 << EnemyLayer;
            turret.detectionDistance = 8;
            turret.turnSpeed = 5;
            // The shot sound is a prefab that plays when it wakes, so each instance the turret
            // spawns plays its 0.3-second clip once.
            var shot = Obj("Turret Shot", null, "Untagged", false);
            var sound = shot.AddComponent<Sound>();
            sound.audioSource = shot.AddComponent<AudioSource>();
            sound.audioSource.clip = new AudioClip { length = 0.3f };
            sound.audioClips = new AudioClip[0];
            sound.playOnAwake = true;
            turret.soundShot = Engine.Prefab(shot).GetComponent<Sound>();
            var gun = trap.AddComponent<vShooterWeapon>();
            gun.nameWeapon = "Turret";
            gun.minDamage = 40;
            gun.maxDamage = 60;
            gun.range = 8;
            // The muzzle is a child of the turning tower, half a unit up, so it follows the
            // tower's aim.
            gun.muzzle = Obj("Muzzle", turret.towerTurret.transform).transform;
            gun.muzzle.localPosition = new Vector3(0, 0.5f, 0);
        }

        static void FlamethrowerParts(GameObject trap)
        {
            var gun = trap.AddComponent<Firegun>();
            gun.towerTurret = Obj("Tower", trap.transform);
            // The flame tower is lowered one unit below the trap's origin.
            gun.towerTurret.transform.localPosition = new Vector3(0, -1, 0);
            // Enemies are both what the flamethrower looks for and what its flames collide with.
            gun.enemyLayers = gun.colliderLayers = 1 << EnemyLayer;
            gun.detectionDistance = 5;
            gun.turnSpeed = 5;
            gun.fireEffect = Obj("Fire", gun.towerTurret.transform).AddComponent<ParticleSystem>();
            gun.fireLight = Obj("Fire Light", gun.towerTurret.transform, "Untagged", false);
            gun.audioSource = Sound("Flame Sound", trap.transform);
            gun.firegunAttackSoundStart = new AudioClip();
            gun.firegunAttackSoundLoop = new AudioClip();
        }

        static void SpinnerParts(GameObject trap)
        {
            // The hub is a 3 by 1.6 by 3 trigger that rotationSpeed spins by 360 on y.
            var hub = BuildTrigger(trap, "Spinner", new Vector3(0, 1, 0), new Vector3(3, 1.6f, 3));
            hub.AddComponent<Carousel>();
            hub.AddComponent<vRotateObject>().rotationSpeed = new Vector3(0, 360, 0);
            // The log is a child of the hub, so it sweeps around with it; its box reaches from z
            // 0.75 to 2.25 from the hub.
            var log = BuildTrigger(hub, "Spinner Log", new Vector3(0, 1, 1.5f), new Vector3(0.4f, 0.4f, 1.5f));
            log.AddComponent<Brevno>().playerDamage = 30;
        }

        static void GrinderParts(GameObject trap)
        {
            // The grinder's own body becomes a trigger, so enemies can enter it instead of
            // stopping against it.
            trap.GetComponent<BoxCollider>().isTrigger = true;
            var grinder = trap.AddComponent<ChainsawTrap>();
            grinder.playerDamage = 50;
            // Five blood objects are made as children of the trap, named Blood 1 to Blood 5.
            for (int i = 0; i < 5; i++) grinder.blood.Add(Obj("Blood " + (i + 1), trap.transform, "Untagged", false));
            grinder.audioSource = Sound("Chainsaw Sound", trap.transform);
            grinder.chainsawTrapIdleSound = new AudioClip();
            grinder.chainsawTrapAttackSound = new AudioClip();
            // The detector's 8 by 8 footprint is much wider than the 1 by 1 body, so enemies
            // nearby are noticed before they reach the blades.
            var detector = BuildTrigger(trap, "Enemy Detector", new Vector3(0, 1, 0), new Vector3(8, 1.6f, 8));
            detector.AddComponent<ShainsawTrapEnemyDetector>().target = trap.transform;
        }
    }
}
