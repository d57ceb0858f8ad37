// A plain stand-in for the Unity engine: only the members that the game's scripts in src/ call,
// plus what the host (play/) needs to build scenes. No physics, rendering or audio.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class SerializeField : Attribute { }

    public class Object
    {
        public virtual string name { get; set; }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Only a GameObject can be copied here; a component throws InvalidCastException, where
            // Unity copies its whole object and returns the copied component.
            return Engine.Clone((GameObject)original, position);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
        }

        public Transform transform { get { return GetComponent<Transform>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)Engine.Attach(this, new T());
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T[] GetComponentsInChildren<T>()
        {
            return components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
        }

        public static GameObject Find(string name) { return Engine.scene.FirstOrDefault(g => g.name == name); }

        public static GameObject FindGameObjectWithTag(string tag) { return Engine.scene.FirstOrDefault(g => g.tag == tag); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public Renderer renderer { get { return gameObject.renderer; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return gameObject.components.OfType<T>().ToArray(); }
    }

    public class Transform : Component
    {
        public Vector3 position, localEulerAngles;
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Transform parent
        {
            get { return parentTransform; }
            // Setting null throws here, where Unity detaches the object; a new parent also leaves
            // the object in its old parent's children list.
            set { parentTransform = value; value.children.Add(this); }
        }
    }

    public class Behaviour : Component { }
    public class MonoBehaviour : Behaviour { internal bool started; }
    public class Renderer : Component { public Material material; public bool enabled = true; }
    public class MeshRenderer : Renderer { }
    public class Rigidbody : Component { public bool useGravity; }
    public class Collider : Component { public bool enabled = true; }
    public class CapsuleCollider : Collider { }
    public class CharacterController : Collider { }
    public class Material : Object { }
    public class Texture : Object { }
    public class Sprite : Object { }
    public class GUIStyle { public string name; }

    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
    }

    public struct Quaternion { public static Quaternion identity { get { return default; } } }

    public record struct Rect(float x, float y, float width, float height);

    public static class Screen
    {
        /// <summary>
        /// A fixed 800 by 600 screen, where Unity reports the real window size.
        /// </summary>
        public static int width { get { return 800; } }
        public static int height { get { return 600; } }
    }

    public static class GUI
    {
        public static void DrawTexture(Rect position, Texture image) { Engine.Draw("texture", image?.name, position); }
        public static void Box(Rect position, string text) { Engine.Draw("box", text, position); }

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            Engine.Draw("button", style?.name, position);
            return Engine.click is (float x, float y) && x >= position.x && x < position.x + position.width && y >= position.y && y < position.y + position.height;
        }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }
        public static void LoadLevel(string name) { Engine.nextLevel = name; }
        public static void Quit() { Engine.Quit = true; }
    }

    public static class Time
    {
        /// <summary>
        /// Every frame is exactly 0.02 seconds, where Unity's step varies from frame to frame.
        /// </summary>
        public static float deltaTime { get { return 0.02f; } }
        public static float timeSinceLevelLoad { get; internal set; }
    }

    public static class Input
    {
        public static bool GetButtonDown(string buttonName) { return Engine.button == buttonName; }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
    }
}
