// Stand-in for the Unity engine (UnityEngine): its objects and components, with only the members that
// src/ calls and the few settable ones that a host needs to build a scene. Unity is not rebuilt: no
// physics, sound or rendering runs here; the values are kept so that a host can read them.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// A missing object counts as false, as in "if (! texture)".
        /// </summary>
        public static implicit operator bool(Object o)
        {
            return (object)o != null;
        }
    }

    public class GameObject : Object
    {
        /// <summary>
        /// The live objects of the loaded scene in creation order; a host clears it to load another.
        /// </summary>
        public static readonly List<GameObject> all = new List<GameObject>();

        readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            all.Add(this);
            AddComponent(typeof(Transform));
        }

        public static GameObject Find(string name)
        {
            return all.Find(o => o.name == name);
        }

        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent required in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(required.type) == null)
                { AddComponent(required.type); }
            }
            Component component = (Component)Activator.CreateInstance(componentType);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public Component GetComponent(Type type)
        {
            return components.Find(type.IsInstanceOfType);
        }

        /// <summary>
        /// Calls the method of that name on each component that has one, with the value if it takes one.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component component in components.ToArray())
            {
                MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.Instance);
                if (method != null)
                { method.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value }); }
            }
        }

        public Transform transform
        {
            get { return (Transform)GetComponent(typeof(Transform)); }
        }

        public Rigidbody rigidbody
        {
            get { return (Rigidbody)GetComponent(typeof(Rigidbody)); }
        }

        public AudioSource audio
        {
            get { return (AudioSource)GetComponent(typeof(AudioSource)); }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public AudioSource audio
        {
            get { return gameObject.audio; }
        }
    }

    public class MonoBehaviour : Component
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type type;

        public RequireComponent(Type type)
        {
            this.type = type;
        }
    }

    public class Transform : Component
    {
        public Vector3 position;

        public Vector3 localPosition;

        public Quaternion rotation = Quaternion.identity;

        public Vector3 forward
        {
            get { return rotation * new Vector3(0, 0, 1); }
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 centerOfMass;

        public Vector3 velocity;

        public bool freezeRotation;

        /// <summary>
        /// The torque of the last AddTorque, kept so that it can be read.
        /// </summary>
        public Vector3 torque;

        public void AddTorque(Vector3 torque)
        {
            this.torque = torque;
        }
    }

    public class SphereCollider : Component
    {
        public float radius = 0.5F;
    }

    public class ParticleAnimator : Component
    {
        public Vector3 force;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public float pitch = 1;

        public bool playOnAwake = true;

        public AudioClip clip;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class Texture : Object
    {
        public int width;

        public int height;
    }

    public class GUIStyle
    {
        public string name;
    }

    public class GUISkin : Object
    {
        public GUIStyle[] customStyles;

        public GUIStyle GetStyle(string styleName)
        {
            return Array.Find(customStyles, s => s.name == styleName);
        }
    }
}
