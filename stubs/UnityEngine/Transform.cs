// Stand-in for UnityEngine's Transform and RectTransform: a parent/child tree with local and world position, rotation and scale (Unity can't be had here).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        [SerializeField]
        Vector3 m_LocalPosition;
        [SerializeField]
        Quaternion m_LocalRotation = Quaternion.identity;
        [SerializeField]
        Vector3 m_LocalScale = Vector3.one;
        Transform mParent;
        readonly List<Transform> mChildren = new List<Transform>();

        public Vector3 localPosition
        {
            get { return m_LocalPosition; }
            set { m_LocalPosition = value; }
        }

        public Quaternion localRotation
        {
            get { return m_LocalRotation; }
            set { m_LocalRotation = value; }
        }

        public Vector3 localScale
        {
            get { return m_LocalScale; }
            set { m_LocalScale = value; }
        }

        public Vector3 localEulerAngles
        {
            get { return m_LocalRotation.eulerAngles; }
            set { m_LocalRotation = Quaternion.Euler(value); }
        }

        public Vector3 position
        {
            get { return mParent == null ? m_LocalPosition : mParent.TransformPoint(m_LocalPosition); }
            set { m_LocalPosition = mParent == null ? value : mParent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return mParent == null ? m_LocalRotation : mParent.rotation * m_LocalRotation; }
            set { m_LocalRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 lossyScale
        {
            // Here the world scale is the product of the local scales up the chain, with rotations
            // ignored. Unity's lossyScale is read from the world matrix, so it differs from this
            // product once a rotated parent has a non-uniform scale.
            get { return mParent == null ? m_LocalScale : Vector3.Scale(mParent.lossyScale, m_LocalScale); }
        }

        internal Vector3 TransformPoint(Vector3 point)
        {
            var local = m_LocalPosition + m_LocalRotation * Vector3.Scale(m_LocalScale, point);
            return mParent == null ? local : mParent.TransformPoint(local);
        }

        internal Vector3 InverseTransformPoint(Vector3 point)
        {
            var inParent = mParent == null ? point : mParent.InverseTransformPoint(point);
            return Vector3.Scale(Inverse(m_LocalScale), Quaternion.Inverse(m_LocalRotation) * (inParent - m_LocalPosition));
        }

        static Vector3 Inverse(Vector3 scale)
        {
            return new Vector3(scale.x == 0f ? 0f : 1f / scale.x, scale.y == 0f ? 0f : 1f / scale.y, scale.z == 0f ? 0f : 1f / scale.z);
        }

        public Transform parent
        {
            get { return mParent; }
            set { SetParent(value); }
        }

        public Transform root
        {
            get { return mParent == null ? this : mParent.root; }
        }

        public int childCount
        {
            get { return mChildren.Count; }
        }

        public Transform GetChild(int index)
        {
            // An index outside 0 to childCount - 1 throws the List's ArgumentOutOfRangeException
            // here, while Unity throws a UnityException that the child is out of bounds.
            return mChildren[index];
        }

        internal Transform[] Children()
        {
            return mChildren.ToArray();
        }

        // With worldPositionStays the world position, rotation and scale are kept; else the local ones.
        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            if (ReferenceEquals(parent, mParent))
            {
                return;
            }
            var worldPosition = position;
            var worldRotation = rotation;
            var worldScale = lossyScale;
            bool inScene = gameObject.inScene;
            Detach();
            mParent = parent;
            if (parent != null)
            {
                parent.mChildren.Add(this);
            }
            else if (inScene)
            {
                Scene.AddRoot(gameObject);
            }
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
                m_LocalScale = parent == null ? worldScale : Vector3.Scale(worldScale, Inverse(parent.lossyScale));
            }
            gameObject.Refresh();
        }

        // Takes this object out of its parent's children (or out of the scene's roots).
        internal void Detach()
        {
            if (mParent != null)
            {
                mParent.mChildren.RemoveAll(t => ReferenceEquals(t, this));
                mParent = null;
            }
            else if (gameObject.mSceneRoot)
            {
                Scene.RemoveRoot(gameObject);
            }
        }

        // Puts a copy (Instantiate) under its parent, or among the scene's roots; local values kept.
        internal void AttachCopy(Transform parent)
        {
            mParent = parent;
            if (parent != null)
            {
                parent.mChildren.Add(this);
            }
            else
            {
                Scene.AddRoot(gameObject);
            }
        }

        // A child (inactive ones too) by name, or by path "a/b".
        public Transform Find(string n)
        {
            var current = this;
            foreach (var part in n.Split('/'))
            {
                Transform next = null;
                foreach (var child in current.mChildren)
                {
                    if (child.name == part)
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null)
                {
                    return null;
                }
                current = next;
            }
            return current;
        }
    }

    // anchoredPosition is localPosition's x and y (centred anchors and pivot).
    public sealed class RectTransform : Transform
    {
        [SerializeField]
        Vector2 m_SizeDelta;

        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Vector2 sizeDelta
        {
            get { return m_SizeDelta; }
            set { m_SizeDelta = value; }
        }
    }
}
