// Stand-in for UnityEngine.Component: a part of a GameObject.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's Component, this stub has no tag, CompareTag, SendMessage or
    /// GetComponentInChildren members.
    /// </summary>
    public class Component : Object
    {
        [NonSerialized] internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
    }
}
