// Stands in for the Unity engine: Object, GameObject, Component, Transform and MonoBehaviour, with
// the messages, coroutines and Invoke that the scripts rely on.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.gameObjects.Where(g => g.activeSelf).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            transform = new Transform();
            transform.gameObject = this;
            Engine.gameObjects.Add(this);
        }

        public bool activeSelf { get; private set; }

        public Transform transform { get; private set; }

        public GameObject gameObject
        {
            get { return this; }
        }

        internal MonoBehaviour[] behaviours
        {
            get { return components.OfType<MonoBehaviour>().ToArray(); }
        }

        /// <summary>
        /// On an active object the new behaviour wakes at once; on an inactive one it waits for SetActive(true).
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            if (activeSelf && component is MonoBehaviour)
            {
                (component as MonoBehaviour).Wake();
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Activating sends Awake (the first time) and OnEnable; deactivating sends OnDisable and stops the coroutines.
        /// </summary>
        public void SetActive(bool value)
        {
            if (value == activeSelf)
            {
                return;
            }
            activeSelf = value;
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (value)
                {
                    behaviour.Wake();
                }
                else
                {
                    behaviour.Send("OnDisable");
                    behaviour.StopAllCoroutines();
                }
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
    }

    public class MonoBehaviour : Component
    {
        private bool awake;
        internal bool started;

        internal void Wake()
        {
            if (!awake)
            {
                awake = true;
                Send("Awake");
            }
            Send("OnEnable");
        }

        /// <summary>
        /// Calls the message by name, private ones too, when the behaviour has it.
        /// </summary>
        internal void Send(string message, params object[] args)
        {
            MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                method?.Invoke(this, args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        /// <summary>
        /// Runs the routine to its first yield at once; an inactive object starts nothing.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (gameObject.activeSelf)
            {
                Engine.Timer timer = new Engine.Timer { owner = this, routine = routine };
                Engine.timers.Add(timer);
                Engine.Resume(timer);
            }
        }

        public void StopAllCoroutines()
        {
            Engine.timers.RemoveAll(t => t.owner == this && t.routine != null);
        }

        public void Invoke(string methodName, float time)
        {
            Engine.timers.Add(new Engine.Timer { owner = this, method = methodName, due = Engine.time + time });
        }

        public void CancelInvoke()
        {
            Engine.timers.RemoveAll(t => t.owner == this && t.routine == null);
        }
    }
}
