// Stand-in for Unity's Transform and RectTransform: parent and children, a child follows its
// parent's position (no rotation or scale of the parent is applied to it).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform mParent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            get { return mParent == null ? localPosition : mParent.position + localPosition; }
            set { localPosition = mParent == null ? value : value - mParent.position; }
        }
        public Vector3 lossyScale { get { return mParent == null ? localScale : Vector3.Scale(mParent.lossyScale, localScale); } }
        public Transform parent { get { return mParent; } set { SetParent(value); } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        // The world position stays, as with Unity's default.
        public void SetParent(Transform newParent)
        {
            Vector3 pos = position;
            bool was = gameObject.activeInHierarchy;
            mParent?.children.Remove(this);
            mParent = newParent;
            newParent?.children.Add(this);
            position = pos;
            if (gameObject.activeInHierarchy != was) Host.ActiveChanged(gameObject, !was);
        }

        public void Translate(float x, float y, float z) { position += new Vector3(x, y, z); }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
        /// <summary>
        /// This is simply localPosition's x and y here, unlike Unity, which measures it from the
        /// anchors.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }
}
