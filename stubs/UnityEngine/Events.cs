// Stand-in for the Unity engine (UnityEngine.Events): UnityAction and UnityEvent. Not the engine; only what the game's scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    [Serializable]
    public abstract class UnityEventBase
    {
        // Persistent listeners stand for the wiring a scene file holds: Instantiate copies them (targets remapped).
        internal List<Delegate> persistent = new List<Delegate>();
        // Runtime listeners (AddListener) are not copied.
        internal List<Delegate> runtime = new List<Delegate>();

        public void RemoveAllListeners() => runtime.Clear();

        protected Delegate[] Snapshot()
        {
            // A persistent listener whose target object was destroyed is skipped, as the engine does.
            var all = persistent.FindAll(d => !(d.Target is Object o) || o != null);
            all.AddRange(runtime);
            return all.ToArray();
        }

        internal UnityEventBase CloneFor(Dictionary<object, object> map)
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType(), true);
            foreach (Delegate d in persistent)
            {
                if (d.Target is Object o && map.TryGetValue(o, out object mapped))
                    copy.persistent.Add(Delegate.CreateDelegate(d.GetType(), mapped, d.Method));
                else copy.persistent.Add(d);
            }
            return copy;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => runtime.Add(call);
        public void RemoveListener(UnityAction call) => runtime.Remove(call);
        public void AddPersistentListener(UnityAction call) => persistent.Add(call);
        public void Invoke() { foreach (Delegate d in Snapshot()) ((UnityAction)d)(); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => runtime.Add(call);
        public void RemoveListener(UnityAction<T0> call) => runtime.Remove(call);
        public void AddPersistentListener(UnityAction<T0> call) => persistent.Add(call);
        public void Invoke(T0 arg0) { foreach (Delegate d in Snapshot()) ((UnityAction<T0>)d)(arg0); }
    }
}
