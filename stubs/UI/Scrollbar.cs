// Stand-in for UnityEngine.UI.Scrollbar: a value from 0 to 1 that raises onValueChanged when it changes.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Scrollbar : Behaviour
    {
        float handle;
        public float size;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        public float value
        {
            get { return handle; }
            set
            {
                float clamped = System.Math.Clamp(value, 0f, 1f);
                if (clamped != handle)
                {
                    handle = clamped;
                    onValueChanged.Invoke(clamped);
                }
            }
        }
    }
}
