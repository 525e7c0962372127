/*
 * Holds one state's recorded placement of a RectTransform for a switcher: anchors, pivot, anchored
 * position, size, rotation, scale and an optional parent. The values live in serialized private
 * fields and are reached through properties. RectTransformSwitcher writes and applies all of them
 * except the parent.
 */
using UnityEngine;

namespace ZenroVex
{
    /// <summary>
    /// Serializable per-state placement of a RectTransform; the parent field is used only by
    /// RectTransformParentSwitcher.
    /// </summary>
    [System.Serializable]
    public class RectTransformState : StateData
    {
        [SerializeField]
        private Anchors anchors = new Anchors();

        [SerializeField]
        private Vector2 pivot;

        [SerializeField]
        private Vector2 anchoredPosition;

        [SerializeField]
        private Vector2 sizeDelta;

        [SerializeField]
        private Vector3 localEulerAngles;

        [SerializeField]
        private Vector3 localScale;

        /// <summary>
        /// Null places the object at the root.
        /// </summary>
        [SerializeField]
        private Transform parent;




        /// <summary>
        /// The name goes to StateData. Every vector starts at zero, localScale included, until
        /// RectTransformSwitcher.Write records the live values.
        /// </summary>
        public RectTransformState(string name) : base(name)
        {
        }




        /// <summary>
        /// There is only a getter: the Anchors object is created with the state and never replaced.
        /// Callers change its Min and Max in place, as Write and CopyStateData do.
        /// </summary>
        public Anchors Anchors { get { return anchors; } }

        public Vector2 Pivot { get { return pivot; } set { pivot = value; } }

        public Vector2 AnchoredPosition { get { return anchoredPosition; } set { anchoredPosition = value; } }

        public Vector2 SizeDelta { get { return sizeDelta; } set { sizeDelta = value; } }

        public Vector3 LocalEulerAngles { get { return localEulerAngles; } set { localEulerAngles = value; } }

        public Vector3 LocalScale { get { return localScale; } set { localScale = value; } }

        public Transform Parent { get { return parent; } set { parent = value; } }
    }
}
