/*
 * Runs a text-driven session: it loads "Main Menu", then reads one command per line from standard
 * input until input ends, the engine asks to quit, or "quit" is typed. Each command acts on the
 * scene by pressing or releasing keys, moving the player, setting the mouse, calling pointer
 * handlers, or calling the enemy attack helper. It then advances time through Run. Run steps the
 * engine one fixed frame at a time and calls Print after every step. Print uses the two
 * dictionaries to write out only the UI texts and pad icon states that differ from what was last
 * written.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Invector;
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The host's part: loads the menu, runs the frame loop and plays the player's input from
    /// standard input, printing each UI text when it changes and each pad icon when it is shown or
    /// hidden.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Length of one simulated step; Run, key taps and the shoot loop all advance time in steps
        /// of this size, so Run(1) takes about thirty steps.
        /// </summary>
        const float Frame = 1 / 30f;
        /// <summary>
        /// Holds the last text written for each Text component, so Print writes a label again only
        /// when its content changes.
        /// </summary>
        static readonly Dictionary<Text, string> shown = new Dictionary<Text, string>();
        /// <summary>
        /// Holds the last enabled state written for each pad icon image; an icon not seen before is
        /// always written once, as either shown or hidden.
        /// </summary>
        static readonly Dictionary<Image, bool> iconsShown = new Dictionary<Image, bool>();

        public static void Main()
        {
            // The prefs path is set before any scene is registered or loaded.
            Engine.prefsPath = Path.Combine(AppContext.BaseDirectory, "playerprefs.json");
            Scenes.Register();
            SceneManager.LoadScene("Main Menu");
            Console.WriteLine("Commands: a key name (N, E, B, Tab, Escape, Return, LeftArrow, Mouse0...) presses it; "
                + "'hold KEY' / 'release KEY'; 'wait SECONDS'; 'walk OBJECT'; 'point OBJECT'; 'click OBJECT'; 'shoot'; 'attack'; 'quit'.");
            string line;
            // The quit flag is checked before the next line is read, so a quit raised during a
            // frame ends the loop without waiting for more input.
            while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
            {
                // The line is split into at most two parts, so an argument with spaces, such as an
                // object name like "Front Door", stays whole; a blank line gives an empty array.
                var words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
                // A blank line still moves time forward by one frame.
                if (words.Length == 0) { Run(Frame); continue; }
                string arg = words.Length > 1 ? words[1] : "";
                switch (words[0].ToLowerInvariant())
                {
                    case "quit": return;
                    // The number is parsed with the invariant culture, so "0.5" works under any
                    // locale; an argument that does not parse waits one second.
                    case "wait": Run(float.TryParse(arg, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var s) ? s : 1); break;
                    // The key stays pressed across later commands until a matching "release" is
                    // given.
                    case "hold": if (Key(arg, out var h)) Engine.Press(h); Run(Frame); break;
                    case "release": if (Key(arg, out var r)) Engine.Release(r); Run(Frame); break;
                    case "walk": Walk(arg); break;
                    case "point": Point(arg); break;
                    case "shoot": Shoot(); break;
                    case "attack": Attack(); break;
                    case "click": Click(arg); break;
                    default:
                        // Any other word is a tap: press, one frame, release, one frame, so the
                        // game sees the key go down and come up in separate frames.
                        if (Key(words[0], out var k)) { Engine.Press(k); Run(Frame); Engine.Release(k); Run(Frame); }
                        break;
                }
            }
        }

        /// <summary>
        /// Matching ignores case, so "tab" finds Tab; Enum.TryParse also accepts numeric strings. A
        /// failed match prints a notice and the caller skips the press.
        /// </summary>
        static bool Key(string name, out KeyCode key)
        {
            if (Enum.TryParse(name, true, out key)) return true;
            Console.WriteLine($"unknown key '{name}'");
            return false;
        }

        /// <summary>
        /// Takes as many fixed steps as fit below the given time: Run(Frame) takes exactly one
        /// step, because t becomes Frame and the check Frame &lt; Frame fails; Run(0) or a negative
        /// time takes none.
        /// </summary>
        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds && !Engine.quitRequested; t += Frame)
            {
                Engine.Step(Frame);
                Print();
            }
        }

        static void Print()
        {
            foreach (var text in UnityEngine.Object.FindObjectsOfType<Text>())
            {
                // An empty text is skipped without being recorded, so if a label clears and later
                // returns to the value it had before, that value is not written again.
                if (string.IsNullOrEmpty(text.text) || shown.TryGetValue(text, out var old) && old == text.text) continue;
                shown[text] = text.text;
                // The time is right-aligned in seven characters with one decimal, for example "
                // 12.3s".
                Console.WriteLine($"{Time.time,7:0.0}s [{text.name}] {text.text}");
            }
            foreach (var icon in UnityEngine.Object.FindObjectsOfType<PadIconLeftRight>())
            {
                var image = icon.GetComponent<Image>();
                // Only a change in the Image's enabled flag is reported, not its visibility in the
                // hierarchy.
                if (iconsShown.TryGetValue(image, out var was) && was == image.enabled) continue;
                iconsShown[image] = image.enabled;
                Console.WriteLine($"{Time.time,7:0.0}s [{icon.name}] {(image.enabled ? "shown" : "hidden")}");
            }
        }

        /// <summary>
        /// Moves the player onto the named object at once and then lets one frame run.
        /// </summary>
        static void Walk(string name)
        {
            var target = GameObject.Find(name);
            var player = GameObject.FindGameObjectWithTag("Player");
            if (target == null || player == null) { Console.WriteLine($"no '{name}' to walk to"); return; }
            var way = target.transform.position - player.transform.position;
            // Flattening the offset keeps the player upright when the target sits higher or lower.
            way.y = 0;
            // A trigger volume passes on its own rotation. For other targets the player faces
            // along the path, unless the target is within 0.01 units; LookRotation cannot use a
            // zero vector.
            if (target.GetComponent<Collider>() is Collider area && area.isTrigger) player.transform.rotation = target.transform.rotation;
            else if (way.magnitude > 0.01f) player.transform.rotation = Quaternion.LookRotation(way);
            player.transform.position = target.transform.position;
            Console.WriteLine($"walked to {name}");
            Run(Frame);
        }

        static void Click(string name)
        {
            // Name lookup comes first; when it fails, the first Text whose content equals the
            // argument is used, so a button can be clicked by its visible label.
            var target = GameObject.Find(name) ?? UnityEngine.Object.FindObjectsOfType<Text>().FirstOrDefault(t => t.text == name)?.gameObject;
            if (target == null) { Console.WriteLine($"no '{name}' to click"); return; }
            // One event object is sent to enter, down and click in the order a real pointer
            // produces them. Each handler is looked up on its own, so different ancestors may
            // receive different calls.
            var data = new UnityEngine.EventSystems.PointerEventData();
            Handler<UnityEngine.EventSystems.IPointerEnterHandler>(target)?.OnPointerEnter(data);
            Handler<UnityEngine.EventSystems.IPointerDownHandler>(target)?.OnPointerDown(data);
            Handler<UnityEngine.EventSystems.IPointerClickHandler>(target)?.OnPointerClick(data);
            Run(Frame);
        }

        /// <summary>
        /// Walks from the target up through its parents and returns the first component that
        /// implements T, or null when none of them does.
        /// </summary>
        static T Handler<T>(GameObject target) where T : class
        {
            for (var t = target.transform; t != null; t = t.parent)
                if (t.GetComponent<T>() is T handler) return handler;
            return null;
        }

        static void Point(string name)
        {
            var target = GameObject.Find(name);
            if (target == null) { Console.WriteLine($"no '{name}' to point at"); return; }
            // The mouse is placed at the object's world position, and one frame runs so that hover
            // logic can react.
            Engine.SetMousePosition(target.transform.position);
            Run(Frame);
        }

        /// <summary>
        /// Skips enemies flagged dead or with zero or negative health, and picks the closest of the
        /// rest by straight-line distance; returns null when none are left.
        /// </summary>
        static v_AIController Nearest(Transform player)
        {
            return UnityEngine.Object.FindObjectsOfType<v_AIController>().Where(e => !e.isDead && e.currentHealth > 0)
                .OrderBy(e => Vector3.Distance(e.transform.position, player.position)).FirstOrDefault();
        }

        // Turns the player to the nearest enemy, aims at its head and presses the shoot input until
        // the weapon fires one round or swings once; the template refuses an empty clip.
        static void Shoot()
        {
            var player = GameObject.FindGameObjectWithTag("Player");
            if (player == null || player.GetComponent<vThirdPersonController>().isDead) { Console.WriteLine("the player can't shoot now"); Run(Frame); return; }
            var weapon = player.GetComponent<vShooterManager>().rWeapon;
            var blade = player.GetComponent<vMeleeManager>().rightWeapon;
            var enemy = Nearest(player.transform);
            // The reach is the gun's range, or the blade's reach when there is no gun, or zero
            // with neither, so an enemy out of that reach ends the command before any input is
            // pressed.
            if (enemy == null || Vector3.Distance(enemy.transform.position, player.transform.position) > (weapon ? weapon.range : blade ? blade.reach : 0))
            { Console.WriteLine("no enemy in range"); Run(Frame); return; }
            // Ammo is counted before firing; a drop below this count shows that a round left the
            // gun.
            int clip = weapon ? weapon.ammoCount : 0;
            Collider struck = null;
            // Keeps only the first collider reported while the listener is attached.
            UnityEngine.Events.UnityAction<vHitInfo> seen = hit => struck = struck ?? hit.targetCollider;
            var onHit = weapon ? weapon.onHit : blade.onHit;
            onHit.AddListener(seen);
            Engine.Press(KeyCode.Mouse0);
            // The first pass always runs. For a gun the trigger stays held while no round has left
            // and no more than shootFrequency has passed; a melee swing gets exactly one frame.
            // With shootFrequency 0.1, that is about four frames.
            for (float t = 0; t == 0 || weapon && weapon.ammoCount == clip && t <= weapon.shootFrequency; t += Frame)
            {
                // The player is turned again on every frame, with height kept level, because the
                // enemy can move while the trigger is held.
                player.transform.LookAt(new Vector3(enemy.transform.position.x, player.transform.position.y, enemy.transform.position.z));
                if (weapon) weapon.muzzle.LookAt(enemy.GetComponentInChildren<EnemyDetachedParts>().transform);
                Run(Frame);
            }
            // One frame runs after the release and before the listener is removed, so a hit
            // reported in that frame still counts.
            Engine.Release(KeyCode.Mouse0);
            Run(Frame);
            onHit.RemoveListener(seen);
            // The struck collider may sit on a body part below the enemy root, so the controller
            // is looked up through the parents.
            var victim = struck ? struck.GetComponentInParent<v_AIController>() : null;
            // An unchanged count is checked first, so an empty clip or a shot that never fired is
            // reported ahead of any hit result.
            if (weapon && weapon.ammoCount == clip) Console.WriteLine(clip == 0 ? "click: the clip is empty (R reloads)" : "no shot fired");
            else if (struck is null) Console.WriteLine(weapon ? "the shot hit nothing" : "the swing hit nothing");
            else Console.WriteLine($"{(weapon ? "shot" : "swung at")} {(victim ? victim.name : struck.name)}" + (victim ? $": {Math.Max(0, victim.currentHealth)} health left" : ""));
        }

        static void Attack()
        {
            var player = GameObject.FindGameObjectWithTag("Player")?.GetComponent<vThirdPersonController>();
            var enemy = player == null ? null : Nearest(player.transform);
            if (enemy == null) { Console.WriteLine("no enemy to attack"); Run(Frame); return; }
            // An enemy whose target carries a HealthTrap is attacking that trap; otherwise the
            // report is about the player.
            var trap = enemy.target ? enemy.target.GetComponent<HealthTrap>() : null;
            string name = trap ? trap.name : "the player";
            Console.WriteLine($"{enemy.name} attacks {name}");
            Scenes.EnemyAttack(enemy);
            // One second of frames covers the electric attack's one-second coroutine and lets
            // damage settle.
            Run(1);
            // "is null" skips Unity's overloaded null check. A trap destroyed during the attack
            // therefore still takes the else branch, where its Unity truth test is false and
            // "destroyed" is printed.
            if (trap is null)
                Console.WriteLine($"player health {Math.Max(0, player.currentHealth)}, armor {player.GetComponent<Armor>().currentArmor}");
            else
                Console.WriteLine(trap ? $"{name} health {Math.Max(0, trap.currentHealth)} of {trap.maxHealth}" : $"{name} destroyed");
        }
    }
}
