// Stand-in for the Unity engine: Transform (hierarchy; world position = parent position + parent lossyScale × local; rotation kept as data).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Vector3 localEulerAngles { get; set; }

        public Transform parent { get { return parentT; } set { SetParent(value, true); } }
        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            var world = position;
            bool was = go.activeInHierarchy;
            if (parentT != null) parentT.children.Remove(this);
            parentT = p;
            if (p != null) p.children.Add(this);
            // Only the position is kept here. With worldPositionStays, Unity also adjusts the
            // local rotation and scale so that the world rotation and scale stay the same.
            if (worldPositionStays) position = world;
            EngineRunner.ActiveChanged(go, was);
        }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public Vector3 lossyScale { get { return parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale); } }
        public Vector3 position
        {
            get { return parentT == null ? localPosition : parentT.position + Vector3.Scale(parentT.lossyScale, localPosition); }
            set
            {
                if (parentT == null) { localPosition = value; return; }
                Vector3 d = value - parentT.position, s = parentT.lossyScale;
                localPosition = new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
            }
        }
        public Quaternion localRotation { get { return Quaternion.Euler(localEulerAngles); } set { localEulerAngles = value.eulerAngles; } }
        public Quaternion rotation
        {
            get { return parentT == null ? localRotation : Quaternion.Euler(parentT.rotation.eulerAngles + localEulerAngles); }
            set { localEulerAngles = parentT == null ? value.eulerAngles : value.eulerAngles - parentT.rotation.eulerAngles; }
        }
    }
}
