// Stand-in for UnityEngine.Events.UnityEvent: listeners called in order.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public class UnityEvent<T>
    {
        List<Action<T>> listeners = new List<Action<T>>();

        public void AddListener(Action<T> call) { listeners.Add(call); }
        public void Invoke(T arg)
        {
            foreach (Action<T> call in listeners.ToArray())
                call(arg);
        }
    }
}
