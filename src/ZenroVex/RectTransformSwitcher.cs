using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ZenroVex
{
    /// <summary>
    /// Keeps a RectTransform's placement per state: anchors, pivot, anchored position, size,
    /// rotation and scale. The parent is left to RectTransformParentSwitcher.
    /// </summary>
    [ExecuteInEditMode]
    [DisallowMultipleComponent]
    [RequireComponent(typeof(RectTransform))]
    public class RectTransformSwitcher : Switcher
    {
        /// <summary>
        /// Fetched lazily; RequireComponent guarantees the transform is a RectTransform.
        /// </summary>
        protected RectTransform rect;

        /// <summary>
        /// Protected so RectTransformParentSwitcher can add the parent to the same entries.
        /// </summary>
        [SerializeField]
        [HideInInspector]
        protected List<RectTransformState> rectTransformStates = new List<RectTransformState>();

        #region switcher API
        protected override List<StateData> States { get { return rectTransformStates.Cast<StateData>().ToList(); } }

        protected override void Write()
        {
            if (rect == null) { rect = (RectTransform)transform; }
            RectTransformState state = rectTransformStates[GetStateIndex(CurrentStateId)];
            state.Clean = false;
            state.Anchors.Min = rect.anchorMin;
            state.Anchors.Max = rect.anchorMax;
            state.Pivot = rect.pivot;
            state.AnchoredPosition = rect.anchoredPosition;
            state.SizeDelta = rect.sizeDelta;
            state.LocalEulerAngles = rect.localEulerAngles;
            state.LocalScale = rect.localScale;
        }

        protected override void Use()
        {
            // A clean state was never recorded, so its zero values are not applied.
            RectTransformState state = rectTransformStates[GetStateIndex(CurrentStateId)];
            if (state.Clean) return;

            if (rect == null) { rect = (RectTransform)transform; }
            rect.anchorMin = state.Anchors.Min;
            rect.anchorMax = state.Anchors.Max;
            rect.pivot = state.Pivot;
            rect.anchoredPosition = state.AnchoredPosition;
            rect.sizeDelta = state.SizeDelta;
            rect.localEulerAngles = state.LocalEulerAngles;
            rect.localScale = state.LocalScale;
        }

        protected override void CopyStateData(string fromId, string toId)
        {
            // Values are copied, not the Anchors object, so the two states stay apart; Clean is
            // copied too, so an unwritten source keeps the target unused.
            RectTransformState from = rectTransformStates[GetStateIndex(fromId)];
            RectTransformState to = rectTransformStates[GetStateIndex(toId)];
            to.Clean = from.Clean;
            to.Anchors.Min = from.Anchors.Min;
            to.Anchors.Max = from.Anchors.Max;
            to.Pivot = from.Pivot;
            to.AnchoredPosition = from.AnchoredPosition;
            to.SizeDelta = from.SizeDelta;
            to.LocalEulerAngles = from.LocalEulerAngles;
            to.LocalScale = from.LocalScale;
        }

        protected override void AddState(string name)
        {
            rectTransformStates.Add(new RectTransformState(name));
        }

        #endregion switcher API
    }
}
