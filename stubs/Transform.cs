// Stand-in for UnityEngine.Transform: a parent chain with no rotation.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        [NonSerialized] Transform parentTransform;
        [NonSerialized] internal List<Transform> children = new List<Transform>();

        public Transform parent { get { return parentTransform; } }
        public Vector3 lossyScale
        {
            get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); }
        }
        /// <summary>World position: the parent's position plus its lossyScale times localPosition.</summary>
        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + Vector3.Scale(parent.lossyScale, localPosition); }
            set { localPosition = parent == null ? value : Vector3.Divide(value - parent.position, parent.lossyScale); }
        }

        internal void Link(Transform newParent)
        {
            if (parentTransform != null)
                parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent != null)
                newParent.children.Add(this);
        }

        /// <summary>Keeps the world position and scale.</summary>
        public void SetParent(Transform newParent)
        {
            Vector3 world = position, scale = lossyScale;
            Link(newParent);
            position = world;
            localScale = newParent == null ? scale : Vector3.Divide(scale, newParent.lossyScale);
        }

        /// <summary>Moves in world units.</summary>
        public void Translate(Vector3 translation)
        {
            position = position + translation;
        }
    }
}
