// Stand-in for the Unity engine (not Unity): UnityEvent. Listeners that a scene sets up count as
// persistent; AddListener adds runtime ones.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> persistent = new List<UnityAction>();
        readonly List<UnityAction> runtime = new List<UnityAction>();

        public void AddListener(UnityAction call) { runtime.Add(call); }
        public void RemoveListener(UnityAction call) { runtime.Remove(call); }
        /// <summary>A listener as a scene sets it up.</summary>
        public void AddPersistentListener(UnityAction call) { persistent.Add(call); }
        public int GetPersistentEventCount() => persistent.Count;
        public void Invoke()
        {
            foreach (UnityAction a in persistent.ToArray()) { a(); }
            foreach (UnityAction a in runtime.ToArray()) { a(); }
        }
        internal UnityEvent Copy()
        {
            var e = new UnityEvent();
            e.persistent.AddRange(persistent);
            return e;
        }
    }
}
