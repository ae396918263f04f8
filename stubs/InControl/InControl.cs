// Stand-in for InControl: player action sets whose key, mouse and pad bindings are read from the engine's Input once per frame.
// Keys and mouse buttons read Input.GetKey (LeftButton, RightButton, MiddleButton: Mouse0..2). Pad buttons read KeyCode.JoystickButtonN:
// Action1..4 -> 0..3, LeftBumper 4, RightBumper 5, LeftStickButton 8, RightStickButton 9. Pad axes read Input.GetAxis, pressed past 0.5:
// "LeftTrigger", "RightTrigger", "LeftStickX", "LeftStickY", "RightStickX", "RightStickY", "DPadX", "DPadY" (right and up positive).
// Mouse movement and wheel read "Mouse X", "Mouse Y", "Mouse ScrollWheel", pressed when above 0 in the named direction.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using UnityEngine;

namespace InControl
{
    public enum Key
    {
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        Space, Return, Tab, Escape, Backspace, LeftShift, RightShift, LeftControl, RightControl, LeftAlt, RightAlt,
        UpArrow, DownArrow, LeftArrow, RightArrow
    }

    public enum Mouse { LeftButton, RightButton, MiddleButton, PositiveScrollWheel, NegativeScrollWheel, PositiveX, NegativeX, PositiveY, NegativeY }

    public enum InputControlType
    {
        Action1, Action2, Action3, Action4, LeftBumper, RightBumper, LeftStickButton = 8, RightStickButton, LeftTrigger, RightTrigger,
        LeftStickLeft, LeftStickRight, LeftStickDown, LeftStickUp, RightStickLeft, RightStickRight, RightStickDown, RightStickUp,
        DPadLeft, DPadRight, DPadDown
    }

    public abstract class BindingSource
    {
        KeyCode key;
        string axis;
        float sign, dead;

        public abstract string Name { get; }
        public abstract string DeviceName { get; }
        internal string Code => DeviceName[0] + ":" + Name;
        internal bool IsPressed => axis == null ? Input.GetKey(key) : Input.GetAxis(axis) * sign > dead;

        protected void ReadKey(string keyCode)
        {
            key = (KeyCode)Enum.Parse(typeof(KeyCode), keyCode);
        }

        protected void ReadAxis(string axis, float sign, float dead)
        {
            this.axis = axis;
            this.sign = sign;
            this.dead = dead;
        }

        internal static BindingSource Parse(string code)
        {
            string n = code.Substring(2);
            if (code[0] == 'K') return new KeyBindingSource((Key)Enum.Parse(typeof(Key), n));
            if (code[0] == 'M') return new MouseBindingSource((Mouse)Enum.Parse(typeof(Mouse), n));
            return new DeviceBindingSource((InputControlType)Enum.Parse(typeof(InputControlType), n));
        }

        public override bool Equals(object obj) => obj is BindingSource b && b.Code == Code;
        public override int GetHashCode() => Code.GetHashCode();
    }

    public class KeyBindingSource : BindingSource
    {
        readonly Key key;
        public KeyBindingSource(Key key) { this.key = key; ReadKey(key.ToString()); }
        public override string Name => key.ToString();
        public override string DeviceName => "Keyboard";
    }

    public class MouseBindingSource : BindingSource
    {
        readonly Mouse mouse;

        public MouseBindingSource(Mouse mouse)
        {
            this.mouse = mouse;
            string n = mouse.ToString();
            if (mouse <= Mouse.MiddleButton) ReadKey("Mouse" + (int)mouse);
            else ReadAxis("Mouse " + n.Substring(8), n[0] == 'P' ? 1 : -1, 0);
        }

        public override string Name => mouse.ToString();
        public override string DeviceName => "Mouse";
    }

    public class DeviceBindingSource : BindingSource
    {
        readonly InputControlType control;

        public DeviceBindingSource(InputControlType control)
        {
            this.control = control;
            string n = control.ToString();
            int i = n.Length - 1;
            while (!char.IsUpper(n[i])) i--;
            string d = n.Substring(i);
            if (control < InputControlType.LeftTrigger) ReadKey("JoystickButton" + (int)control);
            else if (d == "Trigger") ReadAxis(n, 1, 0.5f);
            else ReadAxis(n.Substring(0, i) + (d == "Left" || d == "Right" ? "X" : "Y"), d == "Left" || d == "Down" ? -1 : 1, 0.5f);
        }

        public override string Name => control.ToString();
        public override string DeviceName => "Controller";
    }

    public class BindingListenOptions
    {
        public int MaxAllowedBindings;
        public bool AllowDuplicateBindingsPerSet;
        public bool IncludeMouseScrollWheel;
        public bool IncludeMouseButtons;
        public bool IncludeModifiersAsFirstClassKeys;
    }

    /// <summary>
    /// Holds no state and gives no X, Y or vector values, unlike InControl's PlayerTwoAxisAction,
    /// which combines its four actions into a two-axis value.
    /// </summary>
    public class PlayerTwoAxisAction
    {
    }

    public class PlayerAction
    {
        internal readonly PlayerActionSet owner;
        internal readonly List<BindingSource> bindings = new List<BindingSource>();
        internal readonly List<BindingSource> defaults = new List<BindingSource>();
        internal bool cur;
        bool prev;
        int frame = -1;

        internal PlayerAction(string name, PlayerActionSet owner)
        {
            Name = name;
            this.owner = owner;
        }

        public string Name { get; }
        public ReadOnlyCollection<BindingSource> Bindings => bindings.AsReadOnly();
        public bool IsListeningForBinding => PlayerActionSet.listening == this;
        public bool IsPressed { get { Update(); return cur; } }
        public bool WasPressed { get { Update(); return cur && !prev; } }
        public bool WasReleased { get { Update(); return prev && !cur; } }

        public void AddDefaultBinding(Key key) => AddDefault(new KeyBindingSource(key));
        public void AddDefaultBinding(Mouse mouse) => AddDefault(new MouseBindingSource(mouse));
        public void AddDefaultBinding(InputControlType control) => AddDefault(new DeviceBindingSource(control));

        void AddDefault(BindingSource binding)
        {
            defaults.Add(binding);
            bindings.Add(binding);
        }

        public void ReplaceBinding(BindingSource findBinding, BindingSource withBinding)
        {
            int i = bindings.IndexOf(findBinding);
            if (i >= 0) bindings[i] = withBinding;
        }

        public void ListenForBindingReplacing(BindingSource binding) => PlayerActionSet.Listen(this, binding);

        internal bool Poll() => bindings.Any(b => b.IsPressed);

        internal void Update()
        {
            if (frame == Time.frameCount) return;
            PlayerActionSet.live.Add(owner);
            frame = Time.frameCount;
            prev = cur;
            cur = Poll();
        }
    }

    public abstract class PlayerActionSet
    {
        internal static readonly HashSet<PlayerActionSet> live = new HashSet<PlayerActionSet>();
        internal static PlayerAction listening;
        static BindingSource replacing;
        static List<BindingSource> held;
        /// <summary>
        /// Only the keyboard keys, the three mouse buttons and the two wheel directions can be
        /// captured while listening, so a controller binding can't be chosen by pressing it, which
        /// InControl allows by default.
        /// </summary>
        static readonly BindingSource[] listenable = Enum.GetValues(typeof(Key)).Cast<Key>().Select(k => (BindingSource)new KeyBindingSource(k))
            .Concat(Enum.GetValues(typeof(Mouse)).Cast<Mouse>().Take(5).Select(m => new MouseBindingSource(m))).ToArray();

        public List<PlayerAction> Actions { get; } = new List<PlayerAction>();
        public BindingListenOptions ListenOptions { get; } = new BindingListenOptions();

        static PlayerActionSet()
        {
            Engine.frameHooks.Add(Tick);
            Engine.resetHooks.Add(() => { live.Clear(); listening = null; });
        }

        protected PlayerActionSet()
        {
            live.Add(this);
        }

        protected PlayerAction CreatePlayerAction(string name)
        {
            var action = new PlayerAction(name, this);
            Actions.Add(action);
            return action;
        }

        protected PlayerTwoAxisAction CreateTwoAxisPlayerAction(PlayerAction negativeX, PlayerAction positiveX, PlayerAction negativeY, PlayerAction positiveY)
        {
            return new PlayerTwoAxisAction();
        }

        /// <summary>
        /// Writes one tab-separated text line per action, such as "Jump\tK:Space", rather than
        /// InControl's encoded binary string, so saved data from one won't load in the other.
        /// </summary>
        public string Save()
        {
            return string.Join("\n", Actions.Select(a => a.Name + "\t" + string.Join("\t", a.bindings.Select(b => b.Code))));
        }

        public void Load(string data)
        {
            foreach (string line in data.Split('\n'))
            {
                string[] parts = line.Split('\t');
                PlayerAction action = Actions.Find(a => a.Name == parts[0]);
                if (action == null) continue;
                action.bindings.Clear();
                action.bindings.AddRange(parts.Skip(1).Where(p => p != "").Select(BindingSource.Parse));
            }
        }

        public void Reset()
        {
            foreach (PlayerAction action in Actions)
            {
                action.bindings.Clear();
                action.bindings.AddRange(action.defaults);
            }
        }

        public void Destroy()
        {
            live.Remove(this);
        }

        /// <summary>
        /// Listening replaces the binding as soon as a newly pressed key or mouse input appears.
        /// MaxAllowedBindings, AllowDuplicateBindingsPerSet and IncludeModifiersAsFirstClassKeys
        /// are never read, whereas InControl rejects a binding already used in the set unless
        /// duplicates are allowed.
        /// </summary>
        internal static void Listen(PlayerAction action, BindingSource binding)
        {
            listening = action;
            replacing = binding;
            held = action.owner.PressedListenable();
        }

        List<BindingSource> PressedListenable()
        {
            return listenable.Where(b => b.IsPressed && (b.DeviceName == "Keyboard" || (b.Name.EndsWith("Button") ? ListenOptions.IncludeMouseButtons : ListenOptions.IncludeMouseScrollWheel))).ToList();
        }

        static void Tick()
        {
            foreach (PlayerActionSet set in live.ToArray())
            {
                foreach (PlayerAction action in set.Actions) action.Update();
            }
            if (listening == null) return;
            List<BindingSource> now = listening.owner.PressedListenable();
            BindingSource found = now.FirstOrDefault(b => !held.Contains(b));
            held = now;
            if (found == null) return;
            listening.ReplaceBinding(replacing, found);
            listening.cur = listening.Poll();
            listening = null;
        }
    }
}
