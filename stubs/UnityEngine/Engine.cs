// Stand-in for the Unity engine: the player loop a host calls (scenes by name, one frame at a
// time), script messages by name, coroutines and SceneManager.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<GameObject> toDestroy = new List<GameObject>();
        internal static int suspendAwake;
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string pendingScene;

        /// <summary>The host registers how each scene is built, as the editor would have saved it.</summary>
        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        /// <summary>True while a coroutine waits or a scene is still to load.</summary>
        public static bool Busy { get { return coroutines.Count > 0 || pendingScene != null; } }

        public static IReadOnlyList<Transform> Roots { get { return roots; } }

        public static void Frame()
        {
            if (pendingScene != null) Load();
            var vivos = AllObjects().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            vivos.ForEach(Despertar);
            foreach (MonoBehaviour b in vivos)
                if (Runs(b) && !b.started) { b.started = true; Send(b, "Start"); }
            foreach (MonoBehaviour b in vivos)
                if (Runs(b)) Send(b, "Update");
            foreach (Coroutine co in coroutines.ToList())
                if (co.Ready()) co.Step();
            foreach (MonoBehaviour b in vivos)
                if (Runs(b)) Send(b, "LateUpdate");
            foreach (GameObject go in toDestroy.ToList()) Remove(go);
            toDestroy.Clear();
            Time.frameCount++;
            Time.time += Time.deltaTime;
        }

        static void Load()
        {
            string nombre = pendingScene;
            pendingScene = null;
            foreach (Transform raiz in roots.ToList()) Remove(raiz.gameObject);
            Console.WriteLine("Scene loaded: " + nombre);
            suspendAwake++;
            scenes[nombre]();
            suspendAwake--;
            foreach (Transform raiz in roots.ToList()) Awaken(raiz.gameObject);
        }

        static void Remove(GameObject go)
        {
            foreach (GameObject g in Tree(go))
            {
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
            }
            (go.transform.parent == null ? roots : go.transform.parent.children).Remove(go.transform);
            coroutines.RemoveAll(c => c.owner == null);
        }

        internal static IEnumerable<GameObject> AllObjects() { return roots.ToList().SelectMany(r => Tree(r.gameObject)); }

        internal static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (Transform hijo in go.transform.children.ToList())
                foreach (GameObject g in Tree(hijo.gameObject)) yield return g;
        }

        // Edit mode runs only [ExecuteInEditMode] scripts.
        static bool Runs(MonoBehaviour b)
        {
            return b == null ? false : b.gameObject.activeInHierarchy
                && (Application.isPlaying || b.GetType().IsDefined(typeof(ExecuteInEditMode), true));
        }

        /// <summary>Awake for every script of an object that has just become active.</summary>
        internal static void Awaken(GameObject go)
        {
            if (suspendAwake > 0 || !go.activeInHierarchy) return;
            Tree(go).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList().ForEach(Despertar);
        }

        // Awake once, when the script may run (also after a switch from edit mode to play).
        static void Despertar(MonoBehaviour b)
        {
            if (Runs(b) && !b.awoken) { b.awoken = true; Send(b, "Awake"); }
        }

        /// <summary>Calls a message by name, as Unity does, on any access level; errors are logged.</summary>
        internal static void Send(MonoBehaviour b, string message)
        {
            for (Type t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m == null) continue;
                Guard(() => m.Invoke(b, null));
                return;
            }
        }

        internal static void Guard(Action accion)
        {
            try { accion(); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            catch (Exception e) { Debug.LogException(e); }
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        public virtual bool isDone { get { return true; } }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        readonly IEnumerator rutina;
        int frame;
        float hasta;
        AsyncOperation operacion;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            rutina = routine;
        }

        internal bool Ready()
        {
            if (owner == null || !owner.gameObject.activeInHierarchy) { Engine.coroutines.Remove(this); return false; }
            return Time.frameCount > frame && Time.time >= hasta && (operacion == null || operacion.isDone);
        }

        // Runs to the next yield and notes what it waits for.
        internal void Step()
        {
            frame = Time.frameCount;
            bool sigue;
            try { sigue = rutina.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); sigue = false; }
            if (!sigue) { Engine.coroutines.Remove(this); return; }
            hasta = rutina.Current is WaitForSeconds espera ? Time.time + espera.seconds : 0;
            operacion = rutina.Current as AsyncOperation;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Replaces the current scene with the registered one at the next frame.</summary>
        public static void LoadScene(string sceneName) { Engine.pendingScene = sceneName; }
    }
}
