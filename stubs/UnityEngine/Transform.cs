// Stand-in for UnityEngine.Transform: a real hierarchy with local and world position, rotation and
// scale, as the game's scripts use it.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        Vector3 localPos = Vector3.zero;
        Quaternion localRot = Quaternion.identity;
        Vector3 localScl = Vector3.one;
        Transform parentTrans;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition
        {
            get { return localPos; }
            set { localPos = value; }
        }

        public Quaternion localRotation
        {
            get { return localRot; }
            set { localRot = value; }
        }

        public Vector3 localScale
        {
            get { return localScl; }
            set { localScl = value; }
        }

        public Transform parent
        {
            get { return parentTrans; }
            set { SetParent(value); }
        }

        public Transform root
        {
            get { return parentTrans == null ? this : parentTrans.root; }
        }

        // Keeps the world pose, as setting parent does in Unity.
        public void SetParent(Transform newParent)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            Vector3 scale = lossyScale;
            if (!ReferenceEquals(parentTrans, null))
            {
                parentTrans.children.Remove(this);
            }
            parentTrans = newParent;
            if (!ReferenceEquals(newParent, null))
            {
                newParent.children.Add(this);
            }
            position = pos;
            rotation = rot;
            localScl = newParent == null ? scale : Divide(scale, newParent.lossyScale);
            Engine.RefreshTree(gameObject);
        }

        internal void Detach()
        {
            if (!ReferenceEquals(parentTrans, null))
            {
                parentTrans.children.Remove(this);
                parentTrans = null;
            }
        }

        internal void AttachTo(Transform newParent)
        {
            parentTrans = newParent;
            newParent.children.Add(this);
        }

        public Vector3 position
        {
            get { return parentTrans == null ? localPos : parentTrans.TransformPoint(localPos); }
            set { localPos = parentTrans == null ? value : parentTrans.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTrans == null ? localRot : parentTrans.rotation * localRot; }
            set { localRot = parentTrans == null ? value : Quaternion.Inverse(parentTrans.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 lossyScale
        {
            get { return parentTrans == null ? localScl : Vector3.Scale(parentTrans.lossyScale, localScl); }
        }

        internal Vector3 TransformPoint(Vector3 point)
        {
            Vector3 local = localPos + localRot * Vector3.Scale(localScl, point);
            return parentTrans == null ? local : parentTrans.TransformPoint(local);
        }

        internal Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 inParent = parentTrans == null ? point : parentTrans.InverseTransformPoint(point);
            return Divide(Quaternion.Inverse(localRot) * (inParent - localPos), localScl);
        }

        // Local space, as Unity's default Space.Self.
        public void Rotate(Vector3 eulers)
        {
            localRot = localRot * Quaternion.Euler(eulers);
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public IEnumerator GetEnumerator()
        {
            // Iterates a copy of the child list, so children added or reparented during a foreach
            // leave the loop unchanged. Unity's enumerator reads the children live by index, so
            // there they can be skipped.
            return new List<Transform>(children).GetEnumerator();
        }

        static Vector3 Divide(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
        }
    }
}
