// A stand-in for Unity's objects and components, not Unity: only what the game's scripts and the example call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class GameObject
    {
        // The active scene's objects.
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();

        public string name;
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        internal bool activeInScene => activeSelf && scene.Contains(this);

        /// <summary>
        /// Only this object's own flag changes here, so its children stay active and its scripts
        /// get no OnEnable or OnDisable; in Unity, switching an object off also switches off its
        /// children in the hierarchy.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        // Looks on this object, then on its parents.
        public T GetComponentInParent<T>() where T : Component =>
            GetComponent<T>() ?? transform.parent?.gameObject.GetComponentInParent<T>();

        // The components of type T on the active objects of the scene.
        public static T[] FindObjectsOfType<T>() where T : Component =>
            scene.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).ToArray();
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
    }

    public class Transform : Component, IEnumerable
    {
        /// <summary>
        /// A plain world position with no local one: moving a parent leaves its children where they
        /// are, unlike Unity, where children follow their parent.
        /// </summary>
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        private Transform parentTransform;
        private readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public IEnumerator GetEnumerator() => children.GetEnumerator();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            PlayerLoop.Run(this, routine);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class Sprite
    {
        public Bounds bounds;
    }

    public struct Bounds
    {
        public Vector3 size;
    }
}
