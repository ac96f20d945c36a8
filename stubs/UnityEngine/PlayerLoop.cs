// Stand-in for the Unity engine (not Unity): the player loop. Scenes are built in code by the
// player, messages are found by name on the most derived type, 60 frames a second.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        public const int FrameRate = 60;
        internal static readonly List<Transform> roots = new List<Transform>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static int building;
        static int? sceneToLoad;
        static GameObject hover;
        static GameObject pressed;
        internal static double time;
        public static int frameCount;
        /// <summary>The player's scene builders, by build index.</summary>
        public static readonly List<Action> Scenes = new List<Action>();
        public static readonly string[] Layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "" };
        public static bool QuitRequested;

        public static IEnumerable<GameObject> AllObjects() => roots.ToList().SelectMany(r => Subtree(r.gameObject));
        internal static IEnumerable<GameObject> Subtree(GameObject g) => new[] { g }.Concat(g.transform.children.ToList().SelectMany(c => Subtree(c.gameObject)));

        /// <summary>Removes the object from the scene: a prefab asset that Instantiate copies.</summary>
        public static void MakeAsset(GameObject g)
        {
            roots.Remove(g.transform);
            g.asset = true;
        }

        // Messages
        static MethodInfo Message(Type type, string name)
        {
            if (!messages.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    m = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == 0);
                }
                messages[(type, name)] = m;
            }
            return m;
        }
        static void Send(MonoBehaviour mb, string name)
        {
            MethodInfo m = Message(mb.GetType(), name);
            if (m == null) { return; }
            try { m.Invoke(mb, null); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }
        static bool Dying(GameObject g)
        {
            for (Transform t = g.transform; t != null; t = t.parent)
            {
                if (t.gameObject.dying || t.gameObject.destroyed) { return true; }
            }
            return false;
        }
        static bool Live(MonoBehaviour mb) => !mb.destroyed && !mb.dying && mb.awoken && mb.enabled && mb.go.activeInHierarchy && !Dying(mb.go);

        internal static void Added(Component c)
        {
            // A UnityEvent field is never null on a component.
            for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (typeof(UnityEvent).IsAssignableFrom(f.FieldType) && f.GetValue(c) == null)
                    {
                        f.SetValue(c, new UnityEvent());
                    }
                }
            }
            if (c is MonoBehaviour mb)
            {
                behaviours.Add(mb);
                if (building == 0 && c.go.activeInHierarchy) { Awaken(mb); }
            }
        }
        static void Awaken(MonoBehaviour mb)
        {
            if (mb.awoken || mb.destroyed) { return; }
            mb.awoken = true;
            Send(mb, "Awake");
            if (mb.enabled) { Send(mb, "OnEnable"); }
        }
        /// <summary>Awake on the first activation of the subtree's active objects.</summary>
        internal static void Activate(GameObject g)
        {
            if (building > 0 || !g.activeInHierarchy) { return; }
            foreach (GameObject o in Subtree(g).Where(o => o.activeInHierarchy).ToList())
            {
                foreach (MonoBehaviour mb in o.components.OfType<MonoBehaviour>().ToList()) { Awaken(mb); }
            }
        }
        /// <summary>A deactivated object's coroutines end.</summary>
        internal static void Deactivate(GameObject g)
        {
            var sub = new HashSet<GameObject>(Subtree(g));
            foreach (Coroutine r in routines.Where(r => sub.Contains(r.owner.go))) { r.done = true; }
        }

        // Coroutines
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var r = new Coroutine { owner = owner, root = routine };
            r.stack.Push(routine);
            routines.Add(r);
            Step(r);
            return r;
        }
        internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine r in routines.Where(r => r.owner == owner && r.root == routine)) { r.done = true; }
        }
        static void Step(Coroutine r)
        {
            while (!r.done)
            {
                if (r.stack.Count == 0) { r.done = true; return; }
                IEnumerator top = r.stack.Peek();
                if (!top.MoveNext()) { r.stack.Pop(); continue; }
                if (r.done) { return; }
                if (top.Current is IEnumerator nested) { r.stack.Push(nested); continue; }
                // Resumed on a later frame: after the wait, or the next frame.
                r.waitUntil = top.Current is WaitForSeconds w ? time + w.seconds - 1e-6 : time + 1e-9;
                return;
            }
        }

        // Destruction
        internal static void Destroy(Object o)
        {
            if (o is null) { return; }
            o.dying = true;
            toDestroy.Add(o);
        }
        internal static void DestroyNow(Object o)
        {
            // No OnDisable or OnDestroy message is sent to the destroyed components, unlike Unity.
            if (o is null || o.destroyed) { return; }
            if (o is GameObject g)
            {
                foreach (Transform c in g.transform.children.ToList()) { DestroyNow(c.gameObject); }
                (g.transform.parent == null ? roots : g.transform.parent.children).Remove(g.transform);
                foreach (Component c in g.components) { c.destroyed = true; }
                foreach (Coroutine r in routines.Where(r => r.owner.go == g)) { r.done = true; }
                if (hover == g) { hover = null; }
                if (pressed == g) { pressed = null; }
            }
            else if (o is Component c)
            {
                c.go.components.Remove(c);
                foreach (Coroutine r in routines.Where(r => r.owner == c)) { r.done = true; }
            }
            o.destroyed = true;
        }

        // Instantiate: the object, its children and a copy of each component, then Awake on the copy.
        internal static GameObject Clone(GameObject original, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            building++;
            GameObject copy = Copy(original, map);
            foreach (Component c in map.Values.OfType<Component>())
            {
                foreach (FieldInfo f in Fields(c.GetType()))
                {
                    object v = f.GetValue(c);
                    if (v is Object o && map.TryGetValue(o, out Object mapped)) { f.SetValue(c, mapped); }
                    else if (v is UnityEvent e) { f.SetValue(c, e.Copy()); }
                }
            }
            copy.transform.SetParent(parent, false);
            building--;
            Activate(copy);
            return copy;
        }
        static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) { yield return f; }
            }
        }
        static GameObject Copy(GameObject original, Dictionary<Object, Object> map)
        {
            var g = new GameObject(original.name + (map.Count == 0 ? "(Clone)" : "")) { layer = original.layer, active = original.active };
            map[original] = g;
            map[original.transform] = g.transform;
            g.transform.localPosition = original.transform.localPosition;
            g.transform.localRotation = original.transform.localRotation;
            g.transform.localScale = original.transform.localScale;
            foreach (Component c in original.components.Where(c => !(c is Transform)))
            {
                // The shallow copy shares every field's value with the original, private
                // non-serialized ones included, apart from the Object and UnityEvent references
                // that Clone remaps; Unity's Instantiate copies only serialized fields and gives
                // the copy its own lists and arrays.
                var n = (Component)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, null);
                n.go = g;
                if (n is MonoBehaviour mb) { mb.awoken = false; mb.started = false; }
                if (n is SpriteRenderer sr) { sr.instanced = false; }
                g.components.Add(n);
                map[c] = n;
                if (n is MonoBehaviour b) { behaviours.Add(b); }
            }
            foreach (Transform child in original.transform.children)
            {
                Copy(child.gameObject, map).transform.SetParent(g.transform, false);
            }
            return g;
        }

        // Scenes
        /// <summary>Loads the player's scene now: the current objects go, scene n is built, then Awake runs.</summary>
        public static void LoadScene(int n)
        {
            foreach (Transform r in roots.ToList()) { DestroyNow(r.gameObject); }
            behaviours.RemoveAll(b => b.destroyed);
            routines.Clear();
            toDestroy.Clear();
            building++;
            Scenes[n]();
            building--;
            foreach (MonoBehaviour mb in behaviours.ToList())
            {
                if (mb.go.activeInHierarchy) { Awaken(mb); }
            }
        }
        internal static void RequestScene(int n) { sceneToLoad = n; }

        // The frame
        public static void Frame()
        {
            Input.BeginFrame();
            SendMouseEvents();
            RunStarts();
            foreach (MonoBehaviour mb in behaviours.ToList()) { if (Live(mb)) { Send(mb, "Update"); } }
            foreach (Coroutine r in routines.ToList())
            {
                if (r.done) { continue; }
                if (r.owner.destroyed || !r.owner.go.activeInHierarchy || Dying(r.owner.go)) { r.done = true; continue; }
                if (time >= r.waitUntil) { Step(r); }
            }
            routines.RemoveAll(r => r.done);
            RunStarts();
            foreach (MonoBehaviour mb in behaviours.ToList()) { if (Live(mb)) { Send(mb, "LateUpdate"); } }
            foreach (Object o in toDestroy.ToList()) { DestroyNow(o); }
            toDestroy.Clear();
            behaviours.RemoveAll(b => b.destroyed);
            frameCount++;
            time = frameCount / (double)FrameRate;
            Input.EndFrame();
            if (sceneToLoad is int n)
            {
                sceneToLoad = null;
                LoadScene(n);
            }
        }
        static void RunStarts()
        {
            foreach (MonoBehaviour mb in behaviours.ToList())
            {
                if (!mb.started && Live(mb))
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
            }
        }

        /// <summary>The enabled collider of an active object under the mouse nearest the camera.</summary>
        public static Collider2D ColliderUnderMouse()
        {
            Vector3 p = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            Collider2D best = null;
            foreach (Collider2D c in AllObjects().Where(g => g.activeInHierarchy && g.layer != 2).SelectMany(g => g.components.OfType<Collider2D>()))
            {
                Bounds b = c.bounds;
                p.z = b.center.z;
                if (c.enabled && b.Contains(p) && (best == null || b.center.z <= best.bounds.center.z)) { best = c; }
            }
            return best;
        }
        static void SendTo(GameObject g, string message)
        {
            if (g == null) { return; }
            foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList()) { if (Live(mb)) { Send(mb, message); } }
        }
        static void SendMouseEvents()
        {
            if (Camera.main == null) { return; }
            Collider2D c = ColliderUnderMouse();
            GameObject hit = c == null ? null : c.gameObject;
            // Only OnMouseDown, OnMouseUp, OnMouseUpAsButton, OnMouseEnter and OnMouseExit are
            // sent; Unity also sends OnMouseOver and OnMouseDrag every frame.
            if (Input.GetMouseButtonDown(0))
            {
                pressed = hit;
                SendTo(hit, "OnMouseDown");
            }
            else if (Input.GetMouseButtonUp(0) && pressed != null)
            {
                GameObject p = pressed;
                pressed = null;
                SendTo(p, "OnMouseUp");
                if (p == hit) { SendTo(p, "OnMouseUpAsButton"); }
            }
            if (hit != hover)
            {
                SendTo(hover, "OnMouseExit");
                SendTo(hit, "OnMouseEnter");
                hover = hit;
            }
        }
    }
}
