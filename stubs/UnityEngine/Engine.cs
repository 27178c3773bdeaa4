// Stand-in for the Unity engine (UnityEngine): the engine's own part, driven by the host and the tests. It holds the
// running scene, the prefabs and the build list, runs frames of 0.02 s, delivers contacts and clicks, and resets the world.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;

namespace UnityEngine
{
    public static class Engine
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public double until;
            public int frame;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly List<Object> doomed = new List<Object>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Action> nextFrame = new List<Action>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> keysPressed = new HashSet<KeyCode>();
        static string sceneToLoad;
        internal static string sceneName = "";
        static double time;
        static int frame;

        /// <summary>The build list, index to scene name, as Unity's build settings hold it.</summary>
        public static string[] buildScenes = new string[0];

        /// <summary>Set by Application.Quit.</summary>
        public static bool quit { get; internal set; }

        /// <summary>Clears the world between tests: objects, scene, prefabs, time, prefs file and the stand-ins' state.</summary>
        public static void Reset(string prefsFile)
        {
            foreach (GameObject o in objects.ToList())
                Remove(o);
            prefabs.Clear();
            doomed.Clear();
            routines.Clear();
            nextFrame.Clear();
            keysDown.Clear();
            keysPressed.Clear();
            sceneToLoad = null;
            sceneName = "";
            time = 0;
            frame = 0;
            quit = false;
            Time.timeScale = 1f;
            AudioListener.volume = 1f;
            SceneManager.Clear();
            PlayerPrefs.Use(prefsFile);
            Social.localUser = new LocalUser();
            PhotonNetwork.Reset();
            Advertisement.ready = true;
            Advertisement.outcome = ShowResult.Finished;
            InterstitialAd.shown = 0;
            CrossPlatformInputManager.Reset();
        }

        /// <summary>Registers a prefab: it lives outside the scene until Instantiate copies it in.</summary>
        public static GameObject Prefab(string name)
        {
            GameObject prefab = new GameObject(name, true);
            prefabs[name] = prefab;
            return prefab;
        }

        /// <summary>A name nobody registered (missing art) gives a blank placeholder.</summary>
        internal static GameObject Load(string name)
        {
            GameObject prefab;
            return prefabs.TryGetValue(name, out prefab) ? prefab : new GameObject(name, true);
        }

        /// <summary>Copies the fields first, then runs the copy's Awake at once.</summary>
        internal static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Action<GameObject> beforeAwake)
        {
            GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag, active = original.active };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Component c in original.components.Where(c => !(c is Transform)))
            {
                Component k = (Component)c.Copy();
                k.gameObject = copy;
                if (k is MonoBehaviour mb)
                    mb.awoken = mb.started = false;
                copy.components.Add(k);
            }
            beforeAwake?.Invoke(copy);
            if (copy.activeInHierarchy)
                Awaken(copy);
            return copy;
        }

        internal static void Awaken(GameObject o)
        {
            foreach (MonoBehaviour mb in o.components.OfType<MonoBehaviour>().ToList())
                if (!mb.awoken)
                {
                    mb.awoken = true;
                    Call(mb, "Awake");
                }
            foreach (Transform child in o.transform.children.ToList())
                if (child.gameObject.activeInHierarchy)
                    Awaken(child.gameObject);
        }

        internal static void Destroy(Object obj) { doomed.Add(obj); }

        internal static void LoadScene(string name) { sceneToLoad = name; }

        internal static void LoadScene(int index) { sceneToLoad = buildScenes[index]; }

        /// <summary>Runs an action at the start of the next frame.</summary>
        internal static void NextFrame(Action action) { nextFrame.Add(action); }

        /// <summary>Runs frames of 0.02 s for the given time, or until the game quits.</summary>
        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / 0.02f); i > 0 && !quit; i--)
                Frame();
        }

        public static void Frame()
        {
            time += Time.deltaTime;
            frame++;
            keysDown.UnionWith(keysPressed);
            keysPressed.Clear();
            List<Action> actions = nextFrame.ToList();
            nextFrame.Clear();
            actions.ForEach(a => a());

            foreach (GameObject o in objects.ToList())
                if (o.activeInHierarchy)
                    Awaken(o);
            Each(mb => !mb.started, mb => { mb.started = true; Call(mb, "Start"); });
            Each(mb => mb.started, mb => Call(mb, "FixedUpdate"));
            Each(mb => mb.started, mb => Call(mb, "Update"));
            PhotonNetwork.SendViews();
            keysDown.Clear();

            foreach (Routine r in routines.ToList())
            {
                if (!r.owner.gameObject.activeInHierarchy)
                    routines.Remove(r);
                else if ((r.until > 0 ? time >= r.until - 1e-6 : frame > r.frame) && !Step(r))
                    routines.Remove(r);
            }

            foreach (Object obj in doomed.ToList())
                Remove(obj);
            doomed.Clear();
            if (sceneToLoad != null)
            {
                string name = sceneToLoad;
                sceneToLoad = null;
                foreach (GameObject o in objects.Where(o => !Root(o).kept).ToList())
                    Remove(o);
                sceneName = name;
                SceneManager.Fire(new Scene(name));
            }
        }

        static GameObject Root(GameObject o)
        {
            return o.transform.parent == null ? o : Root(o.transform.parent.gameObject);
        }

        static void Each(Func<MonoBehaviour, bool> when, Action<MonoBehaviour> run)
        {
            foreach (GameObject o in objects.ToList())
                foreach (MonoBehaviour mb in o.components.OfType<MonoBehaviour>().ToList())
                    if (o.activeInHierarchy && mb.enabled && !mb.destroyed && when(mb))
                        run(mb);
        }

        static void Remove(Object obj)
        {
            if (obj is GameObject o)
            {
                o.destroyed = true;
                objects.Remove(o);
                o.components.ForEach(c => c.destroyed = true);
                foreach (Transform child in o.transform.children.ToList())
                    Remove(child.gameObject);
            }
            else if (obj is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, string name)
        {
            Routine r = new Routine { owner = owner, steps = (IEnumerator)Invoke(Method(owner.GetType(), name, 0), owner, null) };
            if (Step(r))
                routines.Add(r);
        }

        static bool Step(Routine r)
        {
            if (!r.steps.MoveNext())
                return false;
            WaitForSeconds wait = r.steps.Current as WaitForSeconds;
            r.until = wait != null ? time + wait.seconds : 0;
            r.frame = frame;
            return true;
        }

        /// <summary>
        /// Finds a method by name, of any visibility, on the behaviour's class or its bases: one that takes the given number
        /// of arguments, else one that takes none.
        /// </summary>
        static MethodInfo Method(Type type, string name, int count)
        {
            MethodInfo found;
            if (methods.TryGetValue((type, name, count), out found))
                return found;
            for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo[] declared = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name).ToArray();
                found = declared.FirstOrDefault(m => m.GetParameters().Length == count)
                    ?? declared.FirstOrDefault(m => m.GetParameters().Length == 0);
            }
            return methods[(type, name, count)] = found;
        }

        static object Invoke(MethodInfo method, object target, object[] args)
        {
            try
            {
                return method.Invoke(target, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        /// <summary>Calls the named method on the behaviour, if it has one; tells whether it had.</summary>
        internal static bool Call(MonoBehaviour mb, string name, params object[] args)
        {
            MethodInfo method = Method(mb.GetType(), name, args.Length);
            if (method == null)
                return false;
            Invoke(method, mb, args);
            return true;
        }

        /// <summary>Calls the named method on every MonoBehaviour of the object; tells how many had it.</summary>
        internal static int Send(GameObject o, string name, params object[] args)
        {
            int receivers = 0;
            foreach (MonoBehaviour mb in o.components.OfType<MonoBehaviour>().ToList())
                if (Call(mb, name, args))
                    receivers++;
            return receivers;
        }

        internal static void SendMessage(GameObject o, string name, object[] args)
        {
            if (Send(o, name, args) == 0)
                Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        /// <summary>Calls the named method on every MonoBehaviour of the active scene objects.</summary>
        internal static void Broadcast(string name, params object[] args)
        {
            foreach (GameObject o in objects.ToList())
                if (o.activeInHierarchy)
                    Send(o, name, args);
        }

        /// <summary>Queues a key press: Input.GetKeyDown sees it for the one next frame.</summary>
        public static void Press(KeyCode key) { keysPressed.Add(key); }

        /// <summary>Delivers OnTrigger + phase (Enter, Stay or Exit) to both objects, each with the other's Collider.</summary>
        public static void Trigger(GameObject a, GameObject b, string phase)
        {
            Send(a, "OnTrigger" + phase, ColliderOf(b));
            Send(b, "OnTrigger" + phase, ColliderOf(a));
        }

        /// <summary>Delivers OnCollisionEnter to both objects, each with a Collision naming the other.</summary>
        public static void Collide(GameObject a, GameObject b)
        {
            Send(a, "OnCollisionEnter", new Collision(b));
            Send(b, "OnCollisionEnter", new Collision(a));
        }

        static Collider ColliderOf(GameObject o)
        {
            return o.GetComponent<Collider>() ?? o.AddComponent<Collider>();
        }

        /// <summary>A click on the object, as the event system delivers it to its pointer-click handlers.</summary>
        public static void Click(GameObject o)
        {
            foreach (IPointerClickHandler handler in o.components.OfType<IPointerClickHandler>().ToList())
                handler.OnPointerClick(new PointerEventData());
        }
    }
}
