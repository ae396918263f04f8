/*
 * Equips the player and builds the store from the two tables below. Weapons takes each
 * storeWeapons row and registers it with WeaponsManager, the ammo manager and the item manager,
 * makes a weapon prefab and adds a weapon wheel slot. The machete is added after the table with id
 * 105 in the next wheel slot. Store places one ammo offer per weapon and one offer per trap. A
 * weapon whose price is not zero also gets a buy offer that shares its spot with the ammo offer.
 * Offers are spaced 5 apart along x starting at 110.
 */
using System.Collections.Generic;
using Invector;
using Invector.CharacterController;
using Invector.ItemManager;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        // name, weapon id, ammo id, price (0: owned at start), base ammo, clip, damage, ammo pack, pack price, max stock
        static readonly (string name, int id, int ammo, int price, int baseAmmo, int clip, int damage, int pack, int packPrice, int maxStock)[] storeWeapons =
        {
            ("Colt M1911", 10, 14, 0, 42, 7, 35, 14, 50, 70),
            ("SMG", 11, 28, 200, 90, 30, 25, 30, 100, 300),
            ("Shotgun", 12, 17, 600, 24, 8, 90, 8, 150, 64),
            ("AK-12", 13, 13, 1000, 120, 30, 45, 30, 200, 360),
            ("AWP", 15, 19, 1500, 15, 5, 200, 5, 250, 40),
            ("RPG-7", 16, 18, 2000, 3, 1, 400, 1, 300, 10),
            ("M134", 17, 27, 3000, 200, 200, 30, 50, 400, 1000),
        };

        // trap name (as BuildTraps and the trap upgrades name them), price, base health, max stock
        static readonly (string name, int price, int health, int maxStock)[] storeTraps =
        {
            ("Barricade", 50, 600, 10), ("Turret", 300, 300, 4), ("Flamethrower", 500, 300, 4),
            ("Zombie Grinder", 800, 400, 4), ("Deadly Spinner", 1000, 500, 2),
        };

        /// <summary>
        /// Uses the player's existing item, ammo and shooter managers and adds the inventory, equip
        /// point, weapon wheel, machete, wheel opener and ammo bar.
        /// </summary>
        static void Weapons()
        {
            var weapons = WeaponsManager.instance;
            var items = player.GetComponent<vItemManager>();
            var ammo = player.GetComponent<vAmmoManager>();
            var shooter = player.GetComponent<vShooterManager>();
            player.AddComponent<vInventory>().changeEquipmentControllers.Add(new ChangeEquipmentControl());
            Obj("Default Equip Point", player.transform).AddComponent<DefaultEquipPoint>();
            var leftHand = Obj("Left Hand IK", player.transform);

            var wheel = Obj("Weapon Wheel", hud.transform, "Untagged", false);
            wheel.AddComponent<Canvas>();
            var menu = wheel.AddComponent<CircularMenu>();
            menu.audioSource = wheel.AddComponent<AudioSource>();
            menu.openMenuSound = new AudioClip();
            menu.cameraUI = Obj("UI Camera", hud.transform).AddComponent<Camera>();
            menu.activateMenuItem = new GenericInput("Mouse0", "", "");

            for (int i = 0; i < storeWeapons.Length; i++)
            {
                var w = storeWeapons[i];
                // The third WeaponData argument and autoEquip below are true only when price is 0,
                // which in the table is the Colt M1911 alone.
                weapons.weapons.Add(new WeaponData(w.id, w.ammo, w.price == 0));
                ammo.ammoListData.ammos.Add(new vAmmo { ammoID = w.ammo, count = w.baseAmmo });
                var prefab = Obj(w.name, null, "Untagged", false);
                var gun = prefab.AddComponent<vShooterWeapon>();
                gun.nameWeapon = w.name;
                gun.ammoID = w.ammo;
                gun.clipSize = gun.ammoCount = w.clip;
                // Integer division rounds down: Colt 35 * 3 / 4 = 26, AWP 200 * 3 / 4 = 150.
                gun.minDamage = w.damage * 3 / 4;
                gun.maxDamage = w.damage;
                // M134 fires every 0.05 and every other gun every 0.3.
                gun.shootFrequency = w.name == "M134" ? 0.05f : 0.3f;
                gun.muzzle = Obj("Muzzle", prefab.transform).transform;
                gun.muzzle.localPosition = new Vector3(0, 1.5f, 0.5f);
                prefab.AddComponent<WeaponPoseController>().leftHandIK = leftHand;
                prefab.AddComponent<WeaponUpgrade>();
                if (w.name == "Colt M1911") prefab.AddComponent<Handgun>();
                if (w.name == "AWP")
                {
                    gun.hasScope = true;
                    prefab.AddComponent<SlowMotionWeapon>();
                    Obj("Scope", prefab.transform).AddComponent<StabilizeCameraScope>();
                }
                if (w.name == "M134") Obj("Rotor", prefab.transform).AddComponent<MinigunRotor>();
                if (w.name == "RPG-7") Rocket(gun);
                items.itemListData.Add(new vItem { id = w.id, name = w.name, originalObject = Engine.Prefab(prefab) });
                items.startItems.Add(new ItemReference { id = w.id, autoEquip = w.price == 0 });

                // Slot index i matches the table row, so the seven guns take wheel positions 0 to
                // 6.
                var item = WheelSlot(menu, i, w.id, w.name);
                item.amountUI = Label(w.name + " Ammo", item.transform);
            }
            // The starting weapon is the first table row, the Colt with id 10.
            weapons.currentWeaponID = storeWeapons[0].id;

            player.AddComponent<vMeleeManager>();
            var machete = Obj("Machete", null, "Untagged", false);
            machete.transform.position = new Vector3(0, 1.6f, 0.4f);
            var blade = machete.AddComponent<vMeleeWeapon>();
            blade.nameWeapon = "Machete";
            Obj("Blade Hit Box", machete.transform).AddComponent<vHitBox>();
            var decals = machete.AddComponent<MeleeWeapon>();
            decals.decalBladeBlood = new[] { Obj("Blade Blood Decal", machete.transform, "Untagged", false) };
            decals.decalBladeAcid = new[] { Obj("Blade Acid Decal", machete.transform, "Untagged", false) };
            blade.onHit.AddListener(decals.ActivateDecalBlade);
            blade.onHit.AddListener(decals.ActivateMeleeDamagedDecal);
            machete.AddComponent<WeaponUpgrade>();
            machete.AddComponent<MeleeWeaponPoseController>().positionDefaultEquipPoint = new Vector3(0, 1.2f, 0.3f);
            // The machete is registered with id 105, ammo id 0 and true as the third WeaponData
            // argument.
            weapons.weapons.Add(new WeaponData(105, 0, true));
            items.itemListData.Add(new vItem { id = 105, name = "Machete", originalObject = Engine.Prefab(machete) });
            items.startItems.Add(new ItemReference { id = 105 });
            // storeWeapons.Length is 7, so the machete takes wheel position 7, at angle 7π/4.
            WheelSlot(menu, storeWeapons.Length, 105, "Machete");

            var open = player.AddComponent<OpenCircularMenu>();
            open.circularMenu = wheel;
            open.canvasGroup = wheel.AddComponent<CanvasGroup>();
            open.fadeTime = 0.1f;
            open.blockShooting = true;
            open.openMainMenu = pauseMenu;
            open.openMenuEvent.AddListener(() => menu.SetKeyboard(true));
            // When the fade to zero finishes, the wheel is closed.
            open.fade0_CompleteMenuEvent.AddListener(open.CloseMenu);

            var bar = Obj("Ammo Bar", hud.transform).AddComponent<AmmoBarController>();
            bar.allAmmoUI = Label("Ammo", bar.transform);
            bar.clipAmmoUI = Label("Clip", bar.transform);
            bar.ammoImage = Obj("Ammo Icon", bar.transform).AddComponent<Image>();
            bar.infinitySprite = Obj("Infinity", bar.transform, "Untagged", false).AddComponent<Image>();
            // Six ammo sprites are added to the ammo bar, all created in code.
            for (int i = 0; i < 6; i++) bar.ammoSprites.Add(new Sprite());
            shooter.onChangeWeapon.AddListener(bar.WeaponChange);
        }

        /// <summary>
        /// Places a wheel button on a circle of radius 100 around the menu at 45-degree steps, so
        /// positions 0 to 7 fill one full turn. The coordinates are rounded: i = 0 gives (0, 100),
        /// i = 1 gives (71, 71), i = 2 gives (100, 0) and i = 4 gives (0, -100).
        /// </summary>
        static CircularItemInventory WheelSlot(CircularMenu menu, int i, int id, string name)
        {
            var slot = Obj("Wheel " + name, menu.transform);
            double angle = i * System.Math.PI / 4;
            slot.transform.position = new Vector3((float)System.Math.Round(100 * System.Math.Sin(angle)), (float)System.Math.Round(100 * System.Math.Cos(angle)), 0);
            slot.AddComponent<Image>();
            slot.AddComponent<Collider2D>().size = new Vector2(60, 60);
            var item = slot.AddComponent<CircularItemInventory>();
            item.weaponID = id;
            item.nameItem = name;
            item.normalSprite = new Sprite();
            item.highlightedSprite = new Sprite();
            item.emptySprite = new Sprite();
            menu.buttons.Add(item);
            return item;
        }

        // The rocket the RPG-7 fires: each hit explodes a fresh one there, leaving its trail behind.
        static void Rocket(vShooterWeapon rpg)
        {
            var rocket = Obj("Rocket", null, "Untagged", false);
            rocket.AddComponent<vDestroyGameObject>();
            var trail = Obj("Rocket Trail", rocket.transform);
            trail.AddComponent<TrailRenderer>();
            // The trail's destroy component starts disabled with a delay of 1.
            var fade = trail.AddComponent<vDestroyGameObject>();
            fade.enabled = false;
            fade.delay = 1;
            var explosion = Blast("Rocket Explosion", 4, rocket.transform).AddComponent<RPGExplosion>();
            explosion.GetComponent<ExplosionTrigger>().attakerName = rpg.nameWeapon;
            explosion.trail = trail;
            explosion.light = Obj("Rocket Light", rocket.transform);
            Engine.Prefab(rocket);
            // On each hit, the rocket object is cloned at the centre of the hit collider's bounds.
            // Explosion is called on the RPGExplosion found in its children, searching inactive
            // objects too because of the true argument.
            rpg.onHit.AddListener(hit => Object.Instantiate(rocket, hit.targetCollider.bounds.center, Quaternion.identity).GetComponentInChildren<RPGExplosion>(true).Explosion());
        }

        /// <summary>
        /// Cash is set to 0 unless horde mode is on, and then the HUD cash label, the buy prompt,
        /// the shop triggers and all offers are built.
        /// </summary>
        static void Store()
        {
            if (!waves.hordeMode) PlayerData.instance.cash = 0;
            Obj("Cash Controller", hud.transform).AddComponent<CashControllerUI>().cashUI = Label("Cash", hud.transform);
            var prompt = Obj("Buy Prompt", hud.transform, "Untagged", false);
            MenusKeyIcon(prompt.transform, "Buy Key").actionName = "USE";

            // Only the entrance sets enterToShop. The exit trigger, 10 units behind it on z, keeps
            // the component's default for that field.
            var entrance = Trigger("Shop Entrance", waves.storeTriggers.transform, new Vector3(100, 0, 0));
            entrance.AddComponent<ShopEntertrigger>().enterToShop = true;
            entrance.GetComponent<ShopEntertrigger>().fadeTime = 0.1f;
            Trigger("Shop Exit", waves.storeTriggers.transform, new Vector3(100, 0, -10)).AddComponent<ShopEntertrigger>().fadeTime = 0.1f;

            for (int i = 0; i < storeWeapons.Length; i++)
            {
                var w = storeWeapons[i];
                // The ammo offer sits at x = 110 + 5i, z = 10; for example, SMG (i = 1) is at x =
                // 115. Each purchase adds pack rounds, up to maxStock.
                var ammoOffer = StoreOffer<StoreItemAmmo>("Store " + w.name + " Ammo", 110 + 5 * i, 10, w.name, w.packPrice, prompt);
                ammoOffer.ammoID = w.ammo;
                ammoOffer.ammo = w.pack;
                ammoOffer.maxStock = w.maxStock;
                ammoOffer.isMinigun = w.name == "M134";
                ammoOffer.survivalPoints = 1;
                ammoOffer.stockValueUI = Label("Ammo Stock", ammoOffer.infoItemWindow.transform);
                ammoOffer.maxStockUI = Label("Max Stock", ammoOffer.infoItemWindow.transform);
                ammoOffer.ammoUI = Label("Ammo Pack", ammoOffer.infoItemWindow.transform);
                // The free starting weapon gets only a visible ammo offer. Every other weapon's
                // ammo offer is hidden, and a weapon offer in a separate object at the same
                // position refers to it through StoreItemSwitch.
                if (w.price == 0) continue;
                ammoOffer.gameObject.SetActive(false);
                var offer = Obj("Store " + w.name, waves.storeRoom.transform);
                offer.AddComponent<StoreItemSwitch>().buyAmmo = ammoOffer.gameObject;
                // go is supplied, so StoreOffer ignores the null name and uses the switch object.
                // The weapon offer component starts disabled.
                var weaponOffer = StoreOffer<StoreItemWeapon>(null, 110 + 5 * i, 10, w.name, w.price, prompt, offer);
                weaponOffer.enabled = false;
                weaponOffer.weaponID = w.id;
                weaponOffer.baseAmmo = w.baseAmmo;
                weaponOffer.survivalPoints = 5;
                weaponOffer.baseAmmoUI = Label("Base Ammo", weaponOffer.infoItemWindow.transform);
            }
            for (int i = 0; i < storeTraps.Length; i++)
            {
                var t = storeTraps[i];
                // Traps form a second row at z = 20 with the same x spacing, so the Barricade is
                // at x = 110.
                var trap = StoreOffer<StoreItemTrap>("Store " + t.name, 110 + 5 * i, 20, t.name, t.price, prompt);
                trap.baseHealth = t.health;
                trap.maxStock = t.maxStock;
                trap.survivalPoints = 5;
                trap.maxStockUI = Label("Max Stock", trap.infoItemWindow.transform);
                trap.currentStock = Label("Trap Stock", trap.infoItemWindow.transform);
            }
        }

        /// <summary>
        /// Uses go when given and otherwise creates a child named name under the store room. It
        /// places go at (x, 0, z) and gives it a trigger BoxCollider, an OpenWeaponBox that shows
        /// the shared prompt, and the offer component of type T. The info window is built with the
        /// false flag passed to Obj and holds the title and price labels that callers add their own
        /// fields to.
        /// </summary>
        static T StoreOffer<T>(string name, float x, float z, string title, int price, GameObject prompt, GameObject go = null) where T : StoreItem
        {
            go = go ?? Obj(name, waves.storeRoom.transform);
            go.transform.position = new Vector3(x, 0, z);
            go.AddComponent<BoxCollider>().isTrigger = true;
            go.AddComponent<OpenWeaponBox>().activateButton = prompt;
            var item = go.AddComponent<T>();
            item.title = title;
            item.price = price;
            item.infoItemWindow = Obj("Offer", go.transform, "Untagged", false);
            item.infoItemWindow.AddComponent<CanvasGroup>();
            item.titleUI = Label("Item", item.infoItemWindow.transform);
            item.priceUI = Label("Price", item.infoItemWindow.transform);
            item.messagePrefab = waves.messagePrefabPoint;
            item.audioSource = go.AddComponent<AudioSource>();
            item.buySound = new AudioClip();
            item.emptyCashSound = new AudioClip();
            return item;
        }
    }
}
