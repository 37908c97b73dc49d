// Stand-in for the Unity engine, which can't be had here: the objects, components and frame loop that
// the kiosk's scripts call, plus what the host (example/) needs to drive them. It is not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        /// <summary>Every component of type T on an active object of the loaded scene.</summary>
        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return Engine.objets.Where(o => o.activeSelf).SelectMany(o => o.composants.OfType<T>()).ToArray();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> composants = new List<Component>();
        internal bool detruit;

        public GameObject(string name)
        {
            this.name = name;
            Engine.objets.Add(this);
            transform = AddComponent<Transform>();
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        public static GameObject Find(string name)
        {
            return Engine.objets.FirstOrDefault(o => o.activeSelf && o.name == name);
        }

        public void SetActive(bool value) { activeSelf = value; }

        public T GetComponent<T>() where T : Component { return composants.OfType<T>().FirstOrDefault(); }

        public T AddComponent<T>() where T : Component, new() { return (T)AddComponent(typeof(T)); }

        /// <summary>Creates the component and calls its Awake, as the engine does.</summary>
        public Component AddComponent(Type componentType)
        {
            Component composant = (Component)Activator.CreateInstance(componentType);
            composant.gameObject = this;
            composants.Add(composant);
            Engine.Call(composant, "Awake");
            return composant;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(routine, this); }
    }

    public class Transform : Component
    {
        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode { Escape = 27 }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return Engine.enfoncees.Contains(key); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    /// <summary>
    /// The host's side: the loaded scene's objects and the frame loop that calls the scripts. An
    /// exception in a script is printed and the frame goes on, as in the engine.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objets = new List<GameObject>();
        internal static readonly HashSet<KeyCode> enfoncees = new HashSet<KeyCode>();
        internal static Action sceneSuivante;
        static readonly HashSet<KeyCode> appuyees = new HashSet<KeyCode>();
        static readonly List<Routine> routines = new List<Routine>();
        static int image;

        class Routine
        {
            public IEnumerator pas;
            public Component proprietaire;
            public int depart;
            public float reprise;
        }

        /// <summary>
        /// One frame: Start for each script not started yet, Update for each, the coroutines that are
        /// due, then the scene that LoadScene asked for.
        /// </summary>
        public static void Frame(float deltaTime)
        {
            image++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            lock (appuyees)
            {
                enfoncees.Clear();
                enfoncees.UnionWith(appuyees);
                appuyees.Clear();
            }
            List<MonoBehaviour> scripts = objets.SelectMany(o => o.composants).OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour script in scripts.Where(Actif).Where(s => !s.started).ToList())
            {
                script.started = true;
                Call(script, "Start");
            }
            foreach (MonoBehaviour script in scripts.Where(s => s.started && Actif(s))) Call(script, "Update");
            foreach (Routine routine in routines.ToList())
            {
                if (routine.depart < image && Time.time >= routine.reprise) Avancer(routine);
            }
            if (sceneSuivante != null)
            {
                Action construire = sceneSuivante;
                sceneSuivante = null;
                Unload();
                construire();
            }
        }

        /// <summary>The key reads as pressed during the next frame only.</summary>
        public static void PressKey(KeyCode key)
        {
            lock (appuyees) appuyees.Add(key);
        }

        /// <summary>Destroys the loaded scene's objects, calling OnDestroy, and their coroutines.</summary>
        public static void Unload()
        {
            foreach (GameObject objet in objets.ToList())
            {
                objet.detruit = true;
                foreach (Component composant in objet.composants) Call(composant, "OnDestroy");
            }
            objets.Clear();
            routines.RemoveAll(r => r.proprietaire != null);
        }

        /// <summary>
        /// Runs the coroutine to its first yield now; null or a number resumes it next frame, a
        /// WaitForSeconds once that much game time has passed. Without an owner it outlives scenes.
        /// </summary>
        public static void StartCoroutine(IEnumerator routine, Component owner = null)
        {
            Routine nouvelle = new Routine { pas = routine, proprietaire = owner, depart = image };
            routines.Add(nouvelle);
            Avancer(nouvelle);
        }

        static void Avancer(Routine routine)
        {
            bool suite = false;
            try { suite = routine.pas.MoveNext(); }
            catch (Exception e) { Console.Error.WriteLine(e); }
            if (!suite)
            {
                routines.Remove(routine);
                return;
            }
            WaitForSeconds attente = routine.pas.Current as WaitForSeconds;
            routine.reprise = attente == null ? 0 : Time.time + attente.seconds;
        }

        static bool Actif(MonoBehaviour script)
        {
            return script.enabled && script.gameObject.activeSelf && !script.gameObject.detruit;
        }

        /// <summary>Calls a lifecycle method found by name, private ones too.</summary>
        internal static void Call(object cible, string methode)
        {
            MethodInfo m = cible.GetType().GetMethod(methode, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            try { m?.Invoke(cible, null); }
            catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
        }
    }
}
