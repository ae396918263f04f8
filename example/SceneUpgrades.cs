/*
 * Builds the store room's two upgrade stations for the zombie scene: a workbench that upgrades the
 * store's weapons, the Machete and the bench traps, and a perks machine that sells skill stages.
 * Both are trigger objects parented to waves.storeRoom, and both hand pauseMenu to their menu
 * components, so ZombieScene must assign that shared state before calling them. Workbench builds
 * one detail panel and gives every list item references into it, with four upgrade levels computed
 * here for each item. Perks builds a single table row with one cell per entry of perkSkills, and
 * each cell copies that skill's stage prices and percentages.
 */
using System.Collections.Generic;
using Invector;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        // The workbench lists the store's weapons (storeWeapons); each level adds a quarter of the damage and half the clip.
        // Then the Machete: each level adds a quarter to its hit box's damage percentage.
        // Per trap: damage of levels 0..3; each level adds half the store's durability.
        static readonly string[] benchTraps = { "Turret", "Flamethrower", "Deadly Spinner", "Zombie Grinder", "Barricade" };
        /// <summary>
        /// Rows line up with benchTraps by index, since Workbench reads row i - storeWeapons.Length
        /// - 1. Each row holds exactly four values because Workbench reads levels 0 to 3. Each new
        /// int[4] holds four zeros, so the last three traps gain no damage from levels.
        /// </summary>
        static readonly int[][] benchTrapDamage = { new[] { 60, 70, 80, 90 }, new[] { 40, 50, 60, 70 }, new int[4], new int[4], new int[4] };
        // Per skill: name, then the price and percent of each stage.
        static readonly object[][] perkSkills =
        {
            new object[] { "HEALTH", new[] { 1, 2, 3 }, new[] { 10, 25, 50 } },
            new object[] { "ARMOR", new[] { 1, 2, 3 }, new[] { 25, 50, 100 } },
            new object[] { "RESISTANCE TO DAMAGE", new[] { 1, 2, 3 }, new[] { 10, 20, 30 } },
            new object[] { "HEALTH REGENERATION", new[] { 1, 2, 3 }, new[] { 5, 10, 20 } },
            new object[] { "INVULNERABILITY", new[] { 1, 2 }, new[] { 50, 100 } },
            new object[] { "MEDKIT", new[] { 1, 2 }, new[] { 50, 100 } },
            new object[] { "LOOT", new[] { 2 }, new[] { 25 } },
            new object[] { "REPAIR", new[] { 1, 2 }, new[] { 25, 50 } },
            new object[] { "RESISTANCE TO ACID", new[] { 2 }, new[] { 50 } },
            new object[] { "RESISTANCE TO ELECTRICITY", new[] { 2 }, new[] { 50 } },
            new object[] { "RESISTANCE TO EXPLOSION", new[] { 2 }, new[] { 50 } },
        };

        /// <summary>
        /// Needs waves and pauseMenu set first. The bench is placed at (-20, 0, -20) under
        /// waves.storeRoom, and its menu's openMainMenu points at the shared pause menu.
        /// </summary>
        static void Workbench()
        {
            UpgradeWeaponManager.instance.upgradePoints = 0;
            var bench = Trigger("Workbench", waves.storeRoom.transform, new Vector3(-20, 0, -20));
            var open = bench.AddComponent<OpenWorkbenchMenu>();
            open.closeCraftMenu = new GenericInput("Escape", "", "");
            open.activateButton = Obj("Workbench Hint", bench.transform, "Untagged", false);
            open.openMainMenu = pauseMenu;
            open.hideMouse = bench.AddComponent<HideMouse>();
            open.soundController = bench.AddComponent<MenuPadSoundController>();
            open.soundController.audioSourceOpen = Sound("Workbench Open Sound", bench.transform);
            open.soundController.audioSourceClose = Sound("Workbench Close Sound", bench.transform);
            // The menu object is created inactive. The chained assignment stores it as craftMenu
            // and also keeps it in menu, which parents the widgets below.
            var menu = open.craftMenu = Obj("Workbench Menu", bench.transform, "Untagged", false);
            var points = Label("Upgrade Points", menu.transform);
            // The label is handed to its own UpgradePointsAvable component as the text that
            // component writes into.
            points.gameObject.AddComponent<UpgradePointsAvable>().avablePoints = points;
            var list = Obj("Workbench Items", menu.transform).AddComponent<MenuPad>();
            // The chained assignment sets both flags true. Vertical scrolls the list, Return
            // activates an item and Escape leaves it.
            list.firstItemActivateOnStart = list.activateItemWithSwitch = true;
            list.switchScrollItem = new GenericInput("Vertical", "", "");
            list.activateItem = new GenericInput("Return", "", "");
            list.exitFromPanel = new GenericInput("Escape", "", "");

            // Everything from here down to the price labels is built once and shared. Each item
            // made in the loop below gets references to these same title, image, stat and upgrade
            // objects, so no item owns its own copies.
            var title = Label("Workbench Selected", menu.transform);
            var apply = Obj("Apply Upgrade", menu.transform).AddComponent<ApplyUpgrade>();
            apply.applyUpgradeButton = new GenericInput("Return", "", "");
            var weaponImage = Obj("Weapon Image", menu.transform).AddComponent<Image>();
            var trapImage = Obj("Trap Image", menu.transform).AddComponent<Image>();
            var weaponStats = Obj("Weapon Stats", menu.transform);
            var weaponNext = Obj("Weapon Upgrade", menu.transform);
            var trapStats = Obj("Trap Stats", menu.transform);
            var trapNext = Obj("Trap Upgrade", menu.transform);
            var note = Obj("Trap Note", menu.transform).AddComponent<CraftMenuNote>();
            note.titleUI = Label("Note Title", note.transform);
            note.noteUI = Label("Note", note.transform);
            // Weapon stats use the plain stat name as key, and trap stats use "Trap " plus the
            // name. This keeps the two "Damage" and "Level" labels apart, and the loop below looks
            // them up by exactly these keys.
            var texts = new Dictionary<string, Text>();
            foreach (var name in new[] { "Damage", "Fire Rate", "Magazine", "Stock", "Level", "Max Level" })
                texts[name] = Label("Weapon " + name, weaponStats.transform);
            foreach (var name in new[] { "Durability", "Damage", "Level", "Max Level" })
                texts["Trap " + name] = Label("Trap " + name, trapStats.transform);
            // Uses the same key scheme as texts. Names that start with "Trap" put their field
            // under trapNext, and the rest go under weaponNext.
            var values = new Dictionary<string, UpgradeValue>();
            foreach (var name in new[] { "Damage", "Fire Rate", "Magazine", "Stock", "Trap Durability", "Trap Damage" })
            {
                var value = values[name] = Obj(name + " Field", (name.StartsWith("Trap") ? trapNext : weaponNext).transform).AddComponent<UpgradeValue>();
                value.valueUI = Label("Next " + name, value.transform);
                value.emptyValueUI = Obj("No " + name, value.transform);
                // The value label is listed in the field's disableObjects, alongside the separate
                // "No ..." object kept as emptyValueUI.
                value.disableObjects.Add(value.valueUI.gameObject);
            }
            var weaponPrice = Label("Weapon Price", weaponNext.transform);
            var trapPrice = Label("Trap Price", trapNext.transform);

            // Walks storeWeapons.Length + 1 + benchTraps.Length entries in list order: the store
            // weapons first, then the Machete at index storeWeapons.Length, then the traps. With 3
            // store weapons, i runs 0 to 8: 0 to 2 are weapons, 3 is the Machete and 4 to 8 are
            // traps.
            for (int i = 0; i <= storeWeapons.Length + benchTraps.Length; i++)
            {
                // isWeapon is also true for the Machete, so isMachete is checked first wherever
                // both apply.
                bool isWeapon = i <= storeWeapons.Length, isMachete = i == storeWeapons.Length;
                // Negative for weapons and the Machete, and read only once i is past the Machete.
                // With 3 store weapons, i = 4 gives trap 0, "Turret".
                int trap = i - storeWeapons.Length - 1;
                string name = isMachete ? "Machete" : isWeapon ? storeWeapons[i].name : benchTraps[trap];
                var go = Obj("Workbench " + name, list.transform);
                go.AddComponent<Image>();
                go.AddComponent<AudioSource>();
                go.AddComponent<MenuPadItem>();
                var item = go.AddComponent<WorkbenchMenuItem>();
                // Activating this entry in the MenuPad calls the item's Init.
                go.GetComponent<MenuPadItem>().OnItemActivate.AddListener(item.Init);
                item.title = name;
                item.titleItemUI = Label(name, go.transform);
                item.titleRightUI = title;
                // Only index 0 is flagged. That is a store weapon when storeWeapons has any, and
                // otherwise the Machete.
                item.firstLoadedItem = i == 0;
                item.applyButton = apply;
                item.imageWeaponUI = weaponImage;
                item.imageTrap = trapImage;
                item.weaponCurrentParamWindow = weaponStats;
                item.weaponAvailableModWindow = weaponNext;
                item.trapCurrentParamWindow = trapStats;
                item.trapAvailableModWindow = trapNext;
                item.currentDamageWeaponValueUI = texts["Damage"];
                item.currentFireRateWeaponValueUI = texts["Fire Rate"];
                item.currentAmmoWeaponValueUI = texts["Magazine"];
                item.currentStockWeaponValueUI = texts["Stock"];
                item.currentUpgradeLevelsWeaponValueUI = texts["Level"];
                item.nextUpgradeLevelsWeaponValueUI = texts["Max Level"];
                item.upgradeDamageWeaponValueUI = values["Damage"];
                item.upgradeFireRateWeaponValueUI = values["Fire Rate"];
                item.upgradeAmmoWeaponValueUI = values["Magazine"];
                item.upgradeStockWeaponValueUI = values["Stock"];
                item.upgradePriceWeaponValueUI = weaponPrice;
                item.currentDurabilityTrapValueUI = texts["Trap Durability"];
                item.currentDamageTrapValueUI = texts["Trap Damage"];
                item.currentUpgradeLevelTrapValueUI = texts["Trap Level"];
                item.nextUpgradeLevelTrapValueUI = texts["Trap Max Level"];
                item.upgradeDurabilityTrapValueUI = values["Trap Durability"];
                item.upgradeDamageTrapValueUI = values["Trap Damage"];
                item.upgradePriceTrapValueUI = trapPrice;
                item.noteTitle = "NOTE";
                item.noteDescription = name + " note";
                item.noteUI = note;
                // Every entry gets four levels, 0 to 3. Level n costs n upgrade points and 100 * n
                // survival points, so level 0 is free. The Machete's damage rises 25 per level:
                // 100, 125, 150, 175.
                for (int level = 0; level < 4; level++)
                    if (isMachete)
                        item.weaponUpgradeLevels.Add(new WeaponUpgradeLevel { damage = 100 + level * 25, currentUpgradeLevel = level, upgradePointsPrice = level, survivalPoints = 100 * level });
                    else if (isWeapon)
                    {
                        var w = storeWeapons[i];
                        // Integer math multiplies before it divides. Damage 30 at level 3 gives 30
                        // + 90 / 4 = 52, and clip 7 at level 2 gives 7 + 2 * 8 / 2 = 15. Stock
                        // stays at maxStock on every level.
                        item.weaponUpgradeLevels.Add(new WeaponUpgradeLevel { damage = w.damage + level * w.damage / 4, magazinCapacity = w.clip + level * (w.clip + 1) / 2, bulletStock = w.maxStock, currentUpgradeLevel = level, upgradePointsPrice = level, survivalPoints = 100 * level });
                    }
                    else
                    {
                        // Finds the trap in storeTraps by its display name, so every benchTraps
                        // name needs a matching entry there.
                        int health = System.Array.Find(storeTraps, t => t.name == name).health;
                        // With health 100, durability runs 100, 150, 200, 250 over levels 0 to 3.
                        // With health 75, level 1 gives 75 + 75 / 2 = 112 after integer division.
                        item.trapUpgradeLevels.Add(new TrapUpgradeLevel { durability = health + level * health / 2, damage = benchTrapDamage[trap][level], currentUpgradeLevel = level, upgradePointsPrice = level, survivalPoints = 100 * level });
                    }
            }
        }

        /// <summary>
        /// Builds a percent display with a value label and an arrow image as children, tied to the
        /// given description text. Perks calls it twice, once for the current stage and once for
        /// the next, each with its own description label.
        /// </summary>
        static SkillMenuPercen PerkPercent(string name, Transform parent, Text description)
        {
            var percent = Obj(name, parent).AddComponent<SkillMenuPercen>();
            percent.precentValueUI = Label(name + " Value", percent.transform);
            percent.upgradeArrowUI = Obj(name + " Arrow", percent.transform).AddComponent<Image>();
            percent.description = description;
            return percent;
        }

        /// <summary>
        /// Placed at (20, 0, -20) under waves.storeRoom, opposite the workbench, and wired to the
        /// shared pauseMenu, so it needs the same scene state as Workbench.
        /// </summary>
        static void Perks()
        {
            SkillManager.instance.skillPoints = 0;
            // Adds an Animator only when the player has none, so this step never adds a second
            // one.
            if (!player.GetComponent<Animator>()) player.AddComponent<Animator>();
            var machine = Trigger("Perks Machine", waves.storeRoom.transform, new Vector3(20, 0, -20));
            var perks = machine.AddComponent<PerksMachine>();
            perks.targetPlayerPosition = machine.transform.position;
            perks.targetPlayerRotation = Quaternion.identity;
            // The camera spot sits 2 units up and 2 units back from the machine, which is (20, 2,
            // -22) for the machine's placed position.
            perks.cameraPostition = machine.transform.position + new Vector3(0, 2, -2);
            perks.injectionAnimator = machine.AddComponent<Animator>();
            perks.openMainMenu = pauseMenu;
            perks.hideMouse = machine.AddComponent<HideMouse>();
            perks.closePerksMenu = new GenericInput("Escape", "", "");
            var menuGO = perks.skillsMenuUI = Obj("Skills Menu", machine.transform, "Untagged", false);
            var table = menuGO.AddComponent<TableMenu>();
            table.changeRowButton = new GenericInput("Vertical", "", "");
            table.changeItemButton = new GenericInput("Horizontal", "", "");
            table.audioSource = menuGO.AddComponent<AudioSource>();
            var menu = menuGO.AddComponent<SkillMenu>();
            // Links the table to the skill menu: selecting a cell calls ActivateSkillItem.
            table.OnSelect.AddListener(menu.ActivateSkillItem);
            menu.upgradeSkillButton = new GenericInput("Return", "", "");
            menu.tableMenu = table;
            menu.perksMachine = perks;
            menu.injectionSound = Sound("Injection Sound", menuGO.transform);
            var points = Label("Skill Points", menuGO.transform);
            points.gameObject.AddComponent<SkillPointsAvable>().avablePoints = points;
            menu.skillNameUI = Label("Skill", menuGO.transform);
            menu.stagesInfoField = Obj("Stages", menuGO.transform);
            menu.currentStageNumberUI = Label("Stage", menu.stagesInfoField.transform);
            menu.allStageNumberUI = Label("Stage Count", menu.stagesInfoField.transform);
            menu.currentStageDescription = Label("Skill Description", menuGO.transform);
            menu.precentCurrentStage = PerkPercent("Bonus", menuGO.transform, menu.currentStageDescription);
            menu.nextStageWindow = Obj("Next Stage", menuGO.transform);
            menu.nextStageDescription = Label("Next Description", menu.nextStageWindow.transform);
            menu.precentNextStage = PerkPercent("Next Bonus", menu.nextStageWindow.transform, menu.nextStageDescription);
            menu.valueField = Obj("Skill Price Field", menuGO.transform);
            menu.skillPriceUI = Label("Skill Price", menu.valueField.transform);
            menu.upgradeButtonUI = Obj("Upgrade Skill", menuGO.transform);
            // A single row holds all eleven skills. Horizontal moves between the skills, while
            // Vertical has only this one row to move across.
            var row = new TableMenuRow();
            table.rows.Add(row);
            foreach (var skill in perkSkills)
            {
                var go = Obj("Skill " + skill[0], menuGO.transform);
                var cell = go.AddComponent<TableMenuItem>();
                cell.selectedImage = Obj("Selected", go.transform).AddComponent<Image>();
                cell.highlightImage = Obj("Highlight", go.transform).AddComponent<Image>();
                var item = go.AddComponent<SkillMenuItem>();
                // In each entry, slot 0 is the name, slot 1 the price array and slot 2 the percent
                // array. These casts throw at run time if an entry is laid out differently.
                item.skillName = (string)skill[0];
                item.skillDescription = skill[0] + " DESCRIPTION";
                // Stage n costs price[n] and grants percent[n], so HEALTH's second stage costs 2
                // for 25. Both arrays in an entry have the same length, and that length sets the
                // stage count: one, two or three.
                item.priceForSkillStage.AddRange((int[])skill[1]);
                item.percenUpgrade.AddRange((int[])skill[2]);
                item.fillImage = Obj("Fill", go.transform).AddComponent<Image>();
                row.items.Add(cell);
            }
        }
    }
}
