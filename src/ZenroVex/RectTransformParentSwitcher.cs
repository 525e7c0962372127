/*
 * Extends the rect-transform state switcher so each saved state also stores the RectTransform's
 * parent: Write records it, Use reparents before the base restore, and copying a state carries it
 * along. Also declares a serializable anchor min/max pair.
 */
using System;
using UnityEngine;

namespace ZenroVex
{
    [ExecuteInEditMode, DisallowMultipleComponent]
    [RequireComponent(typeof(RectTransform))]
    public class RectTransformParentSwitcher : RectTransformSwitcher
    {
        protected override void Write()
        {
            // rect is cached lazily from transform; the cast holds because RequireComponent
            // guarantees a RectTransform.
            if (rect == null) { rect = (RectTransform)transform; }
            rectTransformStates[GetStateIndex(CurrentStateId)].Parent = rect.parent;
            base.Write();
        }

        protected override void Use()
        {
            // A state marked Clean applies nothing, neither the parent nor the base data.
            if (rectTransformStates[GetStateIndex(CurrentStateId)].Clean) { return; }
            if (rect == null) { rect = (RectTransform)transform; }
            // The one-argument SetParent keeps the world position while reparenting.
            rect.SetParent(rectTransformStates[GetStateIndex(CurrentStateId)].Parent);
            base.Use();
        }

        protected override void CopyStateData(string fromId, string toId)
        {
            // The parent is copied between fromId and toId with the rest of the state.
            rectTransformStates[GetStateIndex(toId)].Parent = rectTransformStates[GetStateIndex(fromId)].Parent;
            base.CopyStateData(fromId, toId);
        }
    }
    [Serializable]
    public class Anchors
    {
        /// <summary>
        /// Defaults of min (0,0) and max (1,1) span the full parent area.
        /// </summary>
        [SerializeField] private Vector2 min = Vector2.zero;
        [SerializeField] private Vector2 max = Vector2.one;
        public Vector2 Min
        {
            get { return min; }
            set { min = value; }
        }
        public Vector2 Max
        {
            get { return max; }
            set { max = value; }
        }
    }
}
