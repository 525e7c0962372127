/*
 * Keeps one ScrollRectState per state id and switches a sibling ScrollRect between them as the
 * base Switcher changes the current state. In edit mode the base class calls Write every frame,
 * copying the live ScrollRect settings into the current state. When the state id changes, it calls
 * Use, which pushes the stored settings back onto the ScrollRect. CopyStateData duplicates one
 * saved state into another when the states set is changed in the Inspector. AddState creates empty
 * states for new ids.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace ZenroVex
{
    [ExecuteInEditMode]
    [DisallowMultipleComponent]
    [RequireComponent(typeof(ScrollRect))]
    public class ScrollRectSwitcher : Switcher
    {
        [SerializeField]
        [HideInInspector]
        private List<ScrollRectState> scrollRectStates = new List<ScrollRectState>();

        /// <summary>
        /// Not serialized. It is fetched lazily in each method rather than in Awake, because
        /// Switcher.Awake calls Process, which can reach Use, Write or CopyStateData first.
        /// </summary>
        private ScrollRect scrollRect;

        private const bool ReturnContentToZeroOnUse = true;

        #region switcher API

        /// <summary>
        /// Builds a new list on every access, so adding to the returned list stores nothing. The
        /// elements are the same ScrollRectState objects, so changing them does reach the stored
        /// states.
        /// </summary>
        protected override List<StateData> States { get { return scrollRectStates.Cast<StateData>().ToList(); } }

        protected override void Write()
        {
            if (scrollRect == null)
                scrollRect = GetComponent<ScrollRect>();

            // Each line looks the index up again. GetStateIndex throws if the current id has no
            // state, which Process prevents by running CreateMissingStates first.
            scrollRectStates[GetStateIndex(CurrentStateId)].Content = scrollRect.content;
            scrollRectStates[GetStateIndex(CurrentStateId)].Horizontal = scrollRect.horizontal;
            scrollRectStates[GetStateIndex(CurrentStateId)].Vertical = scrollRect.vertical;
            scrollRectStates[GetStateIndex(CurrentStateId)].MovementType = scrollRect.movementType;
            scrollRectStates[GetStateIndex(CurrentStateId)].Elasticity = scrollRect.elasticity;
            scrollRectStates[GetStateIndex(CurrentStateId)].Inertia = scrollRect.inertia;
            scrollRectStates[GetStateIndex(CurrentStateId)].DecelerationRate = scrollRect.decelerationRate;
            scrollRectStates[GetStateIndex(CurrentStateId)].ScrollSensitivity = scrollRect.scrollSensitivity;
            scrollRectStates[GetStateIndex(CurrentStateId)].Viewport = scrollRect.viewport;
            scrollRectStates[GetStateIndex(CurrentStateId)].HorizontalScrollbar = scrollRect.horizontalScrollbar;
            scrollRectStates[GetStateIndex(CurrentStateId)].VerticalScrollbar = scrollRect.verticalScrollbar;
            // Only a state marked written here is applied by Use; one never written stays Clean
            // and is skipped.
            scrollRectStates[GetStateIndex(CurrentStateId)].Clean = false;
        }

        protected override void Use()
        {
            // A clean state holds only defaults, so applying it would clear the ScrollRect's
            // references. Instead, the component keeps what it had, and in edit mode the following
            // Write saves that into this state.
            if (scrollRectStates[GetStateIndex(CurrentStateId)].Clean) return;

            if (scrollRect == null)
                scrollRect = GetComponent<ScrollRect>();

            scrollRect.content = scrollRectStates[GetStateIndex(CurrentStateId)].Content;
            scrollRect.horizontal = scrollRectStates[GetStateIndex(CurrentStateId)].Horizontal;
            scrollRect.vertical = scrollRectStates[GetStateIndex(CurrentStateId)].Vertical;
            scrollRect.movementType = scrollRectStates[GetStateIndex(CurrentStateId)].MovementType;
            scrollRect.elasticity = scrollRectStates[GetStateIndex(CurrentStateId)].Elasticity;
            scrollRect.inertia = scrollRectStates[GetStateIndex(CurrentStateId)].Inertia;
            scrollRect.decelerationRate = scrollRectStates[GetStateIndex(CurrentStateId)].DecelerationRate;
            scrollRect.scrollSensitivity = scrollRectStates[GetStateIndex(CurrentStateId)].ScrollSensitivity;
            scrollRect.viewport = scrollRectStates[GetStateIndex(CurrentStateId)].Viewport;
            scrollRect.horizontalScrollbar = scrollRectStates[GetStateIndex(CurrentStateId)].HorizontalScrollbar;
            scrollRect.verticalScrollbar = scrollRectStates[GetStateIndex(CurrentStateId)].VerticalScrollbar;

            // In play mode, every switch to a written state moves the scroll position to (0, 0),
            // the bottom-left end of the range. In edit mode the position is left alone.
            if (Application.isPlaying)
                scrollRect.normalizedPosition = Vector2.zero;
        }

        protected override void CopyStateData(string fromId, string toId)
        {
            if (scrollRect == null)
                scrollRect = GetComponent<ScrollRect>();

            scrollRectStates[GetStateIndex(toId)].Content = scrollRectStates[GetStateIndex(fromId)].Content;
            scrollRectStates[GetStateIndex(toId)].Horizontal = scrollRectStates[GetStateIndex(fromId)].Horizontal;
            scrollRectStates[GetStateIndex(toId)].Vertical = scrollRectStates[GetStateIndex(fromId)].Vertical;
            scrollRectStates[GetStateIndex(toId)].MovementType = scrollRectStates[GetStateIndex(fromId)].MovementType;
            scrollRectStates[GetStateIndex(toId)].Elasticity = scrollRectStates[GetStateIndex(fromId)].Elasticity;
            scrollRectStates[GetStateIndex(toId)].Inertia = scrollRectStates[GetStateIndex(fromId)].Inertia;
            scrollRectStates[GetStateIndex(toId)].DecelerationRate = scrollRectStates[GetStateIndex(fromId)].DecelerationRate;
            scrollRectStates[GetStateIndex(toId)].ScrollSensitivity = scrollRectStates[GetStateIndex(fromId)].ScrollSensitivity;
            scrollRectStates[GetStateIndex(toId)].Viewport = scrollRectStates[GetStateIndex(fromId)].Viewport;
            scrollRectStates[GetStateIndex(toId)].HorizontalScrollbar = scrollRectStates[GetStateIndex(fromId)].HorizontalScrollbar;
            scrollRectStates[GetStateIndex(toId)].VerticalScrollbar = scrollRectStates[GetStateIndex(fromId)].VerticalScrollbar;
            // Clean is copied too, so copying from a never-written state leaves the target
            // unwritten, and Use will skip it.
            scrollRectStates[GetStateIndex(toId)].Clean = scrollRectStates[GetStateIndex(fromId)].Clean;
        }

        protected override void AddState(string name)
        {
            // Called by Switcher for each id of the active states set that has no state yet; the
            // new state starts Clean.
            scrollRectStates.Add(new ScrollRectState(name));
        }

        #endregion switcher API
    }
}
