// Part of the plain stand-in for the Unity engine: the scene, Instantiate's copy, the frame loop
// and the input that the host (play/) drives between frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public record Drawn(string Kind, string Text, Rect Rect);

    public static class Engine
    {
        /// <summary>Scenes by name, each as code that builds it and returns its objects.</summary>
        public static readonly Dictionary<string, Func<GameObject[]>> Levels = new Dictionary<string, Func<GameObject[]>>();
        /// <summary>What the last frame drew, in order.</summary>
        public static readonly List<Drawn> Drawing = new List<Drawn>();
        internal static List<GameObject> scene = new List<GameObject>();
        internal static string nextLevel, button;
        internal static (float, float)? click;
        private static GameObject walkedTo;

        public static bool Quit { get; internal set; }

        public static void Load(string level)
        {
            scene = new List<GameObject>();
            foreach (GameObject root in Levels[level]())
                Join(root);
            Application.loadedLevelName = level;
            Time.timeSinceLevelLoad = 0;
            nextLevel = null;
            walkedTo = null;
        }

        public static void Press(string buttonName) { button = buttonName; }

        public static void Click(float x, float y) { click = (x, y); }

        /// <summary>The player moves to the object, leaving the one it last walked to.</summary>
        public static void Walk(GameObject to)
        {
            GameObject player = GameObject.FindGameObjectWithTag("Player");
            CharacterController controller = player.GetComponent<CharacterController>();
            if (walkedTo != null)
                Send(walkedTo.components.OfType<MonoBehaviour>(), "OnTriggerExit", controller);
            player.transform.position = to.transform.position;
            walkedTo = to;
            Send(to.components.OfType<MonoBehaviour>(), "OnTriggerEnter", controller);
        }

        public static void Frame()
        {
            Time.timeSinceLevelLoad += Time.deltaTime;
            Drawing.Clear();
            MonoBehaviour[] fresh;
            while ((fresh = Behaviours().Where(b => !b.started).ToArray()).Length > 0)
            {
                foreach (MonoBehaviour behaviour in fresh)
                    behaviour.started = true;
                Send(fresh, "Start");
            }
            Send(Behaviours().Where(b => b.started).ToArray(), "Update");
            Send(Behaviours().Where(b => b.started).ToArray(), "OnGUI");
            button = null;
            click = null;
            if (nextLevel != null)
                Load(nextLevel);
        }

        internal static void Draw(string kind, string text, Rect rect) { Drawing.Add(new Drawn(kind, text, rect)); }

        internal static Component Attach(GameObject gameObject, Component component)
        {
            component.gameObject = gameObject;
            gameObject.components.Add(component);
            return component;
        }

        /// <summary>A deep copy that joins the scene: new components with their serialised fields copied.</summary>
        internal static GameObject Clone(GameObject original, Vector3 position)
        {
            var copies = new Dictionary<Object, Object>();
            GameObject copy = Copy(original, copies);
            copy.name = original.name + "(Clone)";
            Vector3 from = original.transform.position, shift = new Vector3(position.x - from.x, position.y - from.y, position.z - from.z);
            foreach (KeyValuePair<Object, Object> pair in copies)
                if (pair.Key is Component component)
                    CopyFields(component, (Component)pair.Value, copies);
            foreach (Transform moved in copy.GetComponentsInChildren<Transform>())
                moved.position += shift;
            Join(copy);
            return copy;
        }

        private static GameObject Copy(GameObject original, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            foreach (Component component in original.components.Skip(1))
                copies[component] = Attach(copy, (Component)Activator.CreateInstance(component.GetType()));
            foreach (Transform child in original.transform.children)
                Copy(child.gameObject, copies).transform.parent = copy.transform;
            return copy;
        }

        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> copies)
        {
            for (Type type = from.GetType(); type != typeof(Component); type = type.BaseType)
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((field.IsPublic || field.IsDefined(typeof(SerializeField))) && !field.IsInitOnly)
                    {
                        object value = field.GetValue(from);
                        // Arrays are copied shallowly and their elements are not remapped, so
                        // references inside them still point at the original's objects, where
                        // Unity points them at the copies.
                        if (value is Array array)
                            value = array.Clone();
                        else if (value is Object reference && copies.ContainsKey(reference))
                            value = copies[reference];
                        field.SetValue(to, value);
                    }
        }

        private static void Join(GameObject gameObject)
        {
            scene.Add(gameObject);
            foreach (Transform child in gameObject.transform.children)
                Join(child.gameObject);
        }

        private static IEnumerable<MonoBehaviour> Behaviours()
        {
            return scene.SelectMany(g => g.components.OfType<MonoBehaviour>());
        }

        /// <summary>Calls a message method by reflection, as Unity does; the methods are private.</summary>
        private static void Send(IEnumerable<MonoBehaviour> behaviours, string message, params object[] arguments)
        {
            foreach (MonoBehaviour behaviour in behaviours)
                behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, arguments, null);
        }
    }
}
