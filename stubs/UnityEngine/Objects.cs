// Stand-in for Unity's object model (Object, GameObject, Component, Transform, MonoBehaviour,
// Rigidbody2D, Collider2D): not the engine, just what the scripts call; Engine runs them.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Engine.Copy(original);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        public static void Destroy(GameObject obj, float t = 0f)
        {
            if (obj != null)
                obj.destroyAt = System.Math.Min(obj.destroyAt, Engine.time + t);
        }

        public static T FindObjectOfType<T>() where T : Component => Engine.Live<T>().FirstOrDefault();

        // a destroyed object equals null, as in Unity
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        internal float destroyAt = float.MaxValue;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        public SceneManagement.Scene scene => SceneManagement.SceneManager.GetActiveScene();

        /// <summary>
        /// Only the flag changes: no OnEnable or OnDisable message is sent, as Unity would send.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            // No Awake here: Unity calls it at once on an active object, while this stub leaves
            // Awake to Engine's scene load and Copy.
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        /// <summary>
        /// A tag that is not defined gives an empty array here, where Unity throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component Clone() => (Component)MemberwiseClone();
    }

    public class MonoBehaviour : Component
    {
        public bool enabled = true;
        internal bool started;

        public void StartCoroutine(IEnumerator routine) => Engine.Run(this, routine);
    }

    public class Transform : Component
    {
        /// <summary>
        /// A plain field: setting it keeps localPosition, while Unity's parent setter keeps the
        /// world position.
        /// </summary>
        public Transform parent;
        public Vector3 localPosition;
        float localAngle;

        public Vector3 position
        {
            get => parent is null ? localPosition : parent.position + Rotate(localPosition, parent.rotation.angle);
            set => localPosition = parent is null ? value : Rotate(value - parent.position, -parent.rotation.angle);
        }

        public Quaternion rotation
        {
            get => Quaternion.Euler(0, 0, localAngle + (parent is null ? 0 : parent.rotation.angle));
            set => localAngle = value.angle - (parent is null ? 0 : parent.rotation.angle);
        }

        public Vector3 eulerAngles
        {
            get => new Vector3(0, 0, (rotation.angle % 360 + 360) % 360);
            set => rotation = Quaternion.Euler(0, 0, value.z);
        }

        public Vector3 up => Rotate(new Vector3(0, 1, 0), rotation.angle);

        static Vector3 Rotate(Vector3 v, float degrees)
        {
            double r = degrees / Mathf.Rad2Deg;
            return new Vector3((float)(v.x * System.Math.Cos(r) - v.y * System.Math.Sin(r)), (float)(v.x * System.Math.Sin(r) + v.y * System.Math.Cos(r)), v.z);
        }
    }

    public enum ForceMode2D { Impulse }

    // a body of mass 1, without gravity; Engine moves it at each physics step
    public class Rigidbody2D : Component
    {
        internal Vector2 velocity;
        internal Vector2? target;

        public Vector2 position
        {
            get => transform.position;
            set => transform.position = value;
        }

        public float rotation
        {
            get => transform.rotation.angle;
            set => transform.rotation = Quaternion.Euler(0, 0, value);
        }

        public void MovePosition(Vector2 position) => target = position;

        public void AddForce(Vector2 force, ForceMode2D mode) => velocity = velocity + force;
    }

    // a circle trigger
    public class Collider2D : Component
    {
        public float radius;
    }
}
