/*
 * Builds the HUD status bars, the tutorial hint sequences and the end-of-round result menu.
 * Results drives the work: it adds the achievements component, calls ResultsBars, builds hint sets
 * through ResultsHints and ResultsTip, then builds a ResultMenu whose two tabs come from
 * ResultsTab. ResultsTab gets its row templates from ResultsItem. The restart and main-menu keys
 * are wired through a LoadLevel component on the menu.
 */
using System.Collections.Generic;
using Invector;
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        static void Results()
        {
            GameObject.Find("Managers").AddComponent<SteamAchievements>();
            ResultsBars();
            // Each text becomes one hint page in order: three pages for the start tutorial and two
            // for the store.
            ResultsHints(waves.tutorialStartGO, "Tutorial Start", "Zombies come in waves: kill them all to clear the wave",
                "Mouse0 shoots, Mouse1 aims, R reloads", "Between waves the store opens; N starts the next wave");
            var storeHints = Obj("Store Hints", hud.transform, "Untagged", false);
            ResultsHints(storeHints, "Tutorial Store", "Walk up to an item and press E to buy it", "Tab opens the inventory and the build menu");
            // The same trigger object both carries ShowStoreHints and is listed in its
            // hintsTriggers.
            var trigger = Trigger("Store Hint", null, new Vector3(20, 0, -10));
            var storeHint = trigger.AddComponent<ShowStoreHints>();
            storeHint.storeHintGO = storeHints;
            storeHint.hintsTriggers.Add(trigger);

            var menu = waves.resultMenu = Obj("Result Menu", hud.transform, "Untagged", false);
            menu.AddComponent<CanvasGroup>();
            var result = menu.AddComponent<ResultMenu>();
            result.audioSourceShow = Sound("Result Show Sound", menu.transform);
            result.audioSourceSwitch = Sound("Result Switch Sound", menu.transform);
            result.switchStatContent = new GenericInput("Q", "", "");
            result.switchDetailsContent = new GenericInput("E", "", "");
            result.openDetailsContent = new GenericInput("Return", "", "");
            result.resetLevel = new GenericInput("R", "", "");
            result.loadMainMenu = new GenericInput("Escape", "", "");
            var weaponNames = new[] { "Handgun", "Machete", "Colt M1911", "SMG", "Shotgun", "AK-12", "RPG-7", "M134", "AWP" };
            // The trailing strings alternate between a parameter name and its display label, and
            // ResultsTab reads them in pairs.
            result.statsTab = ResultsTab(menu.transform, "STATISTICS", weaponNames, true, "wave", "Waves Survived",
                "zombieKilled", "Zombies Killed", "totalScore", "Total Score", "bestSurvivalScore", "Best Score",
                "worldRank", "World Rank", "cashSpent", "Cash Spent");
            result.detailsTab = ResultsTab(menu.transform, "DETAILS", new[] { "Barricade", "Turret", "Zombie Grinder", "Flamethrower", "Deadly Spinner" },
                false, "scoreShop", "Shop Score", "scoreBuilding", "Building Score", "scoreRepair", "Repair Score",
                "scoreWorkbench", "Workbench Score", "scoreUpgradeSkills", "Skills Score", "scoreDrop", "Drop Score");
            var loadLevel = menu.AddComponent<LoadLevel>();
            // The scene name is chosen once, here, from waves.hordeMode. When horde mode is on, a
            // restart reloads "Zombie Scene Infinite"; otherwise it reloads "Zombie Scene".
            string level = waves.hordeMode ? "Zombie Scene Infinite" : "Zombie Scene";
            result.resetGameEvent.AddListener(() => loadLevel.StartLoadLevel(level));
            result.loadMainMenuEvent.AddListener(() => loadLevel.StartLoadLevel("Main Menu"));
        }

        /// <summary>
        /// Adds four bars to the HUD, each with a fill image and a text label where it has one. The
        /// stamina bar gets a fill only, and the score bar gets text only.
        /// </summary>
        static void ResultsBars()
        {
            var life = Obj("Life Bar", hud.transform).AddComponent<LifeBar>();
            life.lifeBarFull = Obj("Life Fill", life.transform).AddComponent<Image>();
            life.lifeBarValue = Label("Life", life.transform);
            var armor = Obj("Armor Bar", hud.transform).AddComponent<ArmorBar>();
            armor.fullArmorImage = Obj("Armor Fill", armor.transform).AddComponent<Image>();
            armor.armorValue = Label("Armor", armor.transform);
            var stamina = Obj("Stamina Bar", hud.transform).AddComponent<StaminaBar>();
            stamina.staminaFull = Obj("Stamina Fill", stamina.transform).AddComponent<Image>();
            var score = Obj("Survival Score Bar", hud.transform).AddComponent<SurvivalScoreBar>();
            score.scoreUI = Label("Survival Score", score.transform);
        }

        /// <summary>
        /// Creates a text label under parent, hides it, and returns its GameObject.
        /// </summary>
        static GameObject ResultsTip(GameObject parent, string name, string text)
        {
            var tip = Label(name, parent.transform);
            tip.text = text;
            tip.gameObject.SetActive(false);
            return tip.gameObject;
        }

        /// <summary>
        /// Attaches ShowUIHints to go, set to show on start, and turns each text into one hidden
        /// hint. Every hint except the last ends with " (A: next)", and the last ends with " (A:
        /// close)". For example, three texts give hints 1 and 2 "next" and hint 3 "close".
        /// </summary>
        static void ResultsHints(GameObject go, string name, params string[] texts)
        {
            var hints = go.AddComponent<ShowUIHints>();
            hints.showHintOnStart = true;
            hints.nameTutorial = name;
            hints.audioSource = Sound(name + " Sound", go.transform);
            hints.openMainMenu = pauseMenu;
            hints.waveController = waves;
            for (int i = 0; i < texts.Length; i++)
            {
                var hint = ResultsTip(go, name + " Hint " + (i + 1), texts[i] + (i < texts.Length - 1 ? " (A: next)" : " (A: close)"));
                // Each UIHitn entry holds a one-element list containing that hint's label object.
                hints.hints.Add(new UIHitn { hint = new List<GameObject> { hint } });
            }
        }

        /// <summary>
        /// Builds a result tab with a title, colours, a content area and one parameter field per
        /// pair in fields. The even index is paramName and the odd index is the label text, so
        /// fields must hold an even count because i + 1 is read. Every name in names becomes a
        /// WeaponResult.
        /// </summary>
        static ResultTabController ResultsTab(Transform parent, string title, string[] names, bool weapons, params string[] fields)
        {
            var tab = Obj(title, parent).AddComponent<ResultTabController>();
            tab.activeColor = Color.white;
            tab.inactiveColor = new Color(0.5f, 0.5f, 0.5f);
            tab.activeImage = new Sprite { name = "Tab Active" };
            tab.inactiveImage = new Sprite { name = "Tab Inactive" };
            tab.tabBackground = tab.gameObject.AddComponent<Image>();
            tab.text = Label(title + " Title", tab.transform);
            tab.text.text = title;
            tab.content = Obj(title + " Content", tab.transform, "Untagged", false);
            for (int i = 0; i < fields.Length; i += 2)
            {
                var field = Label(fields[i + 1], tab.content.transform);
                var param = field.gameObject.AddComponent<ResultParamField>();
                param.paramName = fields[i];
                param.valueField = field;
            }
            tab.leftColumn = Obj("Left Column", tab.content.transform);
            tab.rightColumn = Obj("Right Column", tab.content.transform);
            foreach (var name in names)
                tab.weapons.Add(new WeaponResult { weaponName = name, weaponImage = new Sprite { name = name } });
            // The statistics tab (weapons true) gets a weapon row template. The details tab gets
            // trap and barricade templates instead.
            if (weapons)
                tab.weaponPrefabUI = ResultsItem("Weapon Result", false);
            else
            {
                tab.trapPrefabUI = ResultsItem("Trap Result", true);
                tab.barricadePrefabUI = ResultsItem("Barricade Result", true);
            }
            return tab;
        }

        /// <summary>
        /// Builds an inactive result row template with an image and title, kills and score labels,
        /// and returns Engine.Prefab's result for it. When amount is true, the row also gets a
        /// "Built" label for trap and barricade counts.
        /// </summary>
        static GameObject ResultsItem(string name, bool amount)
        {
            var go = Obj(name, null, "Untagged", false);
            var item = go.AddComponent<ResultWeaponItem>();
            item.imageUI = Obj("Image", go.transform).AddComponent<Image>();
            item.titleUi = Label("Title", go.transform);
            item.zombieKilledUI = Label("Kills", go.transform);
            item.survivalScoreUi = Label("Score", go.transform);
            if (amount)
                item.amoutUI = Label("Built", go.transform);
            return Engine.Prefab(go);
        }
    }
}
