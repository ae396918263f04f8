// Stand-in for Unity's Animator: keeps the state last played and the parameters set, no animation.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Animator only records the last state name and the parameter values set. States never
    /// advance, and unset parameters read as zero.
    /// </summary>
    public class RuntimeAnimatorController : Object { }

    public struct AnimatorStateInfo
    {
        internal string name;
        public bool IsName(string stateName) => stateName == name;
    }

    public class Animator : Behaviour
    {
        [NonSerialized] readonly Dictionary<string, float> parameters = new Dictionary<string, float>();
        [NonSerialized] string state;
        public void Play(string stateName) { state = stateName; }
        public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration) { state = stateName; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { name = state };
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public void SetTrigger(string name) { parameters[name] = 1; }
        public int GetInteger(string name) => (int)GetFloat(name);
        public bool GetBool(string name) => GetFloat(name) != 0;
        public float GetFloat(string name) { parameters.TryGetValue(name, out float v); return v; }
    }
}
