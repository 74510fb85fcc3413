// Stand-in for UnityEngine.GameObject: a named holder of components, active or not.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        [NonSerialized] internal List<Component> components = new List<Component>();
        [NonSerialized] internal bool kept;
        bool active = true;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            EngineLoop.objects.Add(this);
            // Instantiate passes null to get a bare object, then attaches copies of the original's parts.
            if (components == null)
                return;
            Attach(Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform());
            foreach (Type t in components)
                if (!typeof(Transform).IsAssignableFrom(t))
                    AddComponent(t);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        internal Component Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            if (c is MonoBehaviour behaviour)
                EngineLoop.behaviours.Add(behaviour);
            return c;
        }

        /// <summary>Adds the component and runs its Awake at once when the object is active.</summary>
        public Component AddComponent(Type type)
        {
            Component c = Attach((Component)Activator.CreateInstance(type, true));
            if (c is MonoBehaviour behaviour && activeInHierarchy)
                behaviour.Awake();
            return c;
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T found)
                    return found;
            return default(T);
        }

        public void SetActive(bool value) { active = value; }

        public void SendMessage(string methodName)
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour behaviour)
                    behaviour.Send(methodName);
        }
    }
}
