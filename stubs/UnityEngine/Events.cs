// Stand-in for UnityEngine.Events: UnityEvent keeps the listeners added (and not removed) by code and calls them on Invoke.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase<TAction> where TAction : System.Delegate
    {
        readonly List<TAction> calls = new List<TAction>();
        public void AddListener(TAction call) { calls.Add(call); }
        public void RemoveListener(TAction call) { calls.Remove(call); }
        protected IEnumerable<TAction> Listeners()
        {
            foreach (var call in calls.ToArray())
                if (!(call.Target is Object target) || target != null) yield return call;
        }
    }

    public class UnityEvent : UnityEventBase<UnityAction>
    {
        public void Invoke() { foreach (var call in Listeners()) call(); }
    }

    public class UnityEvent<T0> : UnityEventBase<UnityAction<T0>>
    {
        public void Invoke(T0 arg0) { foreach (var call in Listeners()) call(arg0); }
    }
}
