// Stand-in for the Invector template's GenericInput (a key or axis read from the engine's Input) and its vToList helper.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Invector
{
    [Serializable]
    public class GenericInput
    {
        public string keyboard, joystick, mobile;
        float current, last, heldSince;
        int frame = -1;

        public GenericInput(string keyboard, string joystick, string mobile)
        {
            this.keyboard = keyboard;
            this.joystick = joystick;
            this.mobile = mobile;
        }

        bool IsKey(out KeyCode key)
        {
            key = KeyCode.None;
            if (!Enum.IsDefined(typeof(KeyCode), keyboard))
                return false;
            key = (KeyCode)Enum.Parse(typeof(KeyCode), keyboard);
            return true;
        }

        void Sample()
        {
            if (frame == Time.frameCount)
                return;
            frame = Time.frameCount;
            last = current;
            current = GetAxis();
            if (current == 0 || last == 0)
                heldSince = Time.unscaledTime;
        }

        /// <summary>
        /// Only the keyboard name is read, and joystick and mobile are stored but ignored, whereas
        /// Invector's GenericInput reads whichever of them matches the current input device.
        /// </summary>
        public float GetAxis()
        {
            KeyCode key;
            return IsKey(out key) ? (Input.GetKey(key) ? 1f : 0f) : Input.GetAxis(keyboard);
        }

        public bool GetButtonDown()
        {
            KeyCode key;
            if (IsKey(out key))
                return Input.GetKeyDown(key);
            Sample();
            return current != 0 && last == 0;
        }

        public bool GetButtonTimer(float time)
        {
            Sample();
            return current != 0 && Time.unscaledTime - heldSince >= time;
        }

        public bool GetAxisButton(int value)
        {
            return Math.Sign(GetAxis()) == value;
        }

        public bool GetAxisButtonDown(int value)
        {
            Sample();
            return Math.Sign(current) == value && Math.Sign(last) != value;
        }

        public bool GetAxisButtonUp()
        {
            Sample();
            return current == 0 && last != 0;
        }
    }
}

public static class vExtensions
{
    public static List<T> vToList<T>(this T[] array)
    {
        return new List<T>(array);
    }
}
