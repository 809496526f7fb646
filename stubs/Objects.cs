// A stand-in for the Unity engine: objects, components and the scripts' base class.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static void Destroy(Object obj, float t = 0f)
        {
            // A component passed here is recorded as null and nothing is removed, unlike Unity,
            // where Destroy on a component removes that component.
            Host.destroys.Add((obj as GameObject, Time.time + t));
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // The clone copies only name, tag and layer and is always active, unlike Unity, which
            // copies every component and keeps an inactive original's state.
            GameObject clone = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer };
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return clone;
        }

        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            GameObject clone = Instantiate(original, parent.position, Quaternion.identity);
            clone.transform.parent = parent;
            return clone;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Host.objects)
                if (go.activeSelf && go.GetComponent<T>() is T found) return found;
            return null;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public Transform transform;
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.objects.Add(this);
        }

        public void SetActive(bool value) { activeSelf = value; }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T found) return found;
            return default;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this, name = name };
            components.Add(c);
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public bool CompareTag(string tag) => gameObject.tag == tag;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            Host.Step(new Host.Routine { body = routine });
        }
    }

    public class Transform : Component
    {
        /// <summary>
        /// A parent's move leaves this position alone, unlike Unity, where a child's world position
        /// follows its parent.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Transform parent;
        public Vector3 forward => rotation * Vector3.forward;
    }

    public class Camera : Behaviour { }

    public class Collider : Component
    {
        public float radius = 0.5f;
    }

    public class Renderer : Component { }

    public class Material : Object { }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;
        public int playCount;

        public void Play() { isPlaying = true; playCount++; }
        public void Stop() { isPlaying = false; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class SerializeFieldAttribute : Attribute { }
}
