// Stand-in for Unity's Transform: a position kept relative to the parent (parents move their
// children; a parent's rotation and scale are not applied to them), a rotation and a scale.
// Find returns the named child, creating a blank one when the scene's art would have held it.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Transform : Component
    {
        private Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                if (parentTransform != null) parentTransform.children.Remove(this);
                else World.roots.Remove(gameObject);
                parentTransform = value;
                if (value != null) value.children.Add(this);
                else if (gameObject.inScene) World.roots.Add(gameObject);
                position = world;
            }
        }

        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

        public Transform Find(string name)
        {
            Transform current = this;
            foreach (string part in name.Split('/'))
            {
                Transform found = current.children.Find(child => child.gameObject.name == part);
                if (found == null)
                {
                    found = new GameObject(part, current.gameObject.inScene).transform;
                    found.parent = current;
                    found.localPosition = Vector3.zero;
                }
                current = found;
            }
            return current;
        }

        // The old Unity form: turns about an axis through this object's own position, angle in radians.
        public void RotateAround(Vector3 axis, float angle)
        {
            rotation = Quaternion.AngleAxis(angle * Mathf.Rad2Deg, axis) * rotation;
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }

        public void Translate(Vector3 translation)
        {
            position = position + rotation * translation;
        }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 direction = worldPosition - position;
            if (direction.magnitude > 0) rotation = Quaternion.LookRotation(direction);
        }

        public void LookAt(Transform target) { LookAt(target.position); }

        internal override Component CloneFor(GameObject go)
        {
            Transform copy = (Transform)base.CloneFor(go);
            copy.parentTransform = null;
            copy.children = new List<Transform>();
            return copy;
        }
    }
}
