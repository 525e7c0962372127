/*
 * Keeps one TextState per state id and switches a sibling UI Text between them under the base
 * Switcher's control. In edit mode the base calls Write each frame, copying sixteen Text
 * properties into the current state and marking it written. When the state id changes, Use sets
 * those same properties back on the Text, unless the state was never written. CopyStateData
 * duplicates a saved state when the Inspector changes the states set, and AddState appends a new
 * empty state.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

namespace ZenroVex
{
    [ExecuteInEditMode]
    [DisallowMultipleComponent]
    [RequireComponent(typeof(Text))]
    public class TextSwitcher : Switcher
    {
        /// <summary>
        /// Serialized but hidden from the Inspector, so the saved states persist without being
        /// shown as an editable list.
        /// </summary>
        [SerializeField]
        [HideInInspector]
        private List<TextState> textStates = new List<TextState>();

        /// <summary>
        /// Not serialized. It is fetched lazily in Write, Use and CopyStateData, because
        /// Switcher.Awake calls Process, which may reach them before anything else here runs.
        /// </summary>
        private Text text;

        #region switcher API
        /// <summary>
        /// A new list on each access: changes to its TextState elements persist, but adding to the
        /// list does not.
        /// </summary>
        protected override List<StateData> States { get { return textStates.Cast<StateData>().ToList(); } }

        protected override void Write()
        {
            if (text == null)
                text = GetComponent<Text>();

            // GetStateIndex runs on every line and throws if CurrentStateId has no state. Process
            // runs CreateMissingStates first, so the id exists.
            textStates[GetStateIndex(CurrentStateId)].Text = text.text;
            textStates[GetStateIndex(CurrentStateId)].Font = text.font;
            textStates[GetStateIndex(CurrentStateId)].FontStyle = text.fontStyle;
            textStates[GetStateIndex(CurrentStateId)].FontSize = text.fontSize;
            textStates[GetStateIndex(CurrentStateId)].LineSpacing = text.lineSpacing;
            textStates[GetStateIndex(CurrentStateId)].SupportRichText = text.supportRichText;
            textStates[GetStateIndex(CurrentStateId)].Alignment = text.alignment;
            textStates[GetStateIndex(CurrentStateId)].AlignByGeometry = text.alignByGeometry;
            textStates[GetStateIndex(CurrentStateId)].HorizontalOverflow = text.horizontalOverflow;
            textStates[GetStateIndex(CurrentStateId)].VerticalOverflow = text.verticalOverflow;
            textStates[GetStateIndex(CurrentStateId)].ResizeTextForBestFit = text.resizeTextForBestFit;
            textStates[GetStateIndex(CurrentStateId)].ResizeTextMaxSize = text.resizeTextMaxSize;
            textStates[GetStateIndex(CurrentStateId)].ResizeTextMinSize = text.resizeTextMinSize;
            textStates[GetStateIndex(CurrentStateId)].Color = text.color;
            textStates[GetStateIndex(CurrentStateId)].Material = text.material;
            textStates[GetStateIndex(CurrentStateId)].RaycastTarget = text.raycastTarget;
            // Set after all values are copied; from now on Use will apply this state.
            textStates[GetStateIndex(CurrentStateId)].Clean = false;
        }

        protected override void Use()
        {
            // Skipping a never-written state keeps the Text as it is, so the defaults (empty text,
            // size 0, transparent color) are never applied. In edit mode the next Write then
            // stores the current Text into the state.
            if (textStates[GetStateIndex(CurrentStateId)].Clean) return;

            if (text == null)
                text = GetComponent<Text>();

            text.text = textStates[GetStateIndex(CurrentStateId)].Text;
            text.font = textStates[GetStateIndex(CurrentStateId)].Font;
            text.fontStyle = textStates[GetStateIndex(CurrentStateId)].FontStyle;
            text.fontSize = textStates[GetStateIndex(CurrentStateId)].FontSize;
            text.lineSpacing = textStates[GetStateIndex(CurrentStateId)].LineSpacing;
            text.supportRichText = textStates[GetStateIndex(CurrentStateId)].SupportRichText;
            text.alignment = textStates[GetStateIndex(CurrentStateId)].Alignment;
            text.alignByGeometry = textStates[GetStateIndex(CurrentStateId)].AlignByGeometry;
            text.horizontalOverflow = textStates[GetStateIndex(CurrentStateId)].HorizontalOverflow;
            text.verticalOverflow = textStates[GetStateIndex(CurrentStateId)].VerticalOverflow;
            text.resizeTextForBestFit = textStates[GetStateIndex(CurrentStateId)].ResizeTextForBestFit;
            text.resizeTextMaxSize = textStates[GetStateIndex(CurrentStateId)].ResizeTextMaxSize;
            text.resizeTextMinSize = textStates[GetStateIndex(CurrentStateId)].ResizeTextMinSize;
            text.color = textStates[GetStateIndex(CurrentStateId)].Color;
            text.material = textStates[GetStateIndex(CurrentStateId)].Material;
            text.raycastTarget = textStates[GetStateIndex(CurrentStateId)].RaycastTarget;
        }

        protected override void CopyStateData(string fromId, string toId)
        {
            if (text == null)
                text = GetComponent<Text>();

            textStates[GetStateIndex(toId)].Text = textStates[GetStateIndex(fromId)].Text;
            textStates[GetStateIndex(toId)].Font = textStates[GetStateIndex(fromId)].Font;
            textStates[GetStateIndex(toId)].FontStyle = textStates[GetStateIndex(fromId)].FontStyle;
            textStates[GetStateIndex(toId)].FontSize = textStates[GetStateIndex(fromId)].FontSize;
            textStates[GetStateIndex(toId)].LineSpacing = textStates[GetStateIndex(fromId)].LineSpacing;
            textStates[GetStateIndex(toId)].SupportRichText = textStates[GetStateIndex(fromId)].SupportRichText;
            textStates[GetStateIndex(toId)].Alignment = textStates[GetStateIndex(fromId)].Alignment;
            textStates[GetStateIndex(toId)].AlignByGeometry = textStates[GetStateIndex(fromId)].AlignByGeometry;
            textStates[GetStateIndex(toId)].HorizontalOverflow = textStates[GetStateIndex(fromId)].HorizontalOverflow;
            textStates[GetStateIndex(toId)].VerticalOverflow = textStates[GetStateIndex(fromId)].VerticalOverflow;
            textStates[GetStateIndex(toId)].ResizeTextForBestFit = textStates[GetStateIndex(fromId)].ResizeTextForBestFit;
            textStates[GetStateIndex(toId)].ResizeTextMaxSize = textStates[GetStateIndex(fromId)].ResizeTextMaxSize;
            textStates[GetStateIndex(toId)].ResizeTextMinSize = textStates[GetStateIndex(fromId)].ResizeTextMinSize;
            textStates[GetStateIndex(toId)].Color = textStates[GetStateIndex(fromId)].Color;
            textStates[GetStateIndex(toId)].Material = textStates[GetStateIndex(fromId)].Material;
            textStates[GetStateIndex(toId)].RaycastTarget = textStates[GetStateIndex(fromId)].RaycastTarget;
            // Clean is copied too, so an unwritten source leaves the target unwritten, and Use
            // skips it.
            textStates[GetStateIndex(toId)].Clean = textStates[GetStateIndex(fromId)].Clean;
        }

        protected override void AddState(string name)
        {
            // Called for each id of the active states set that has no state yet.
            textStates.Add(new TextState(name));
        }

        #endregion switcher API
    }
}
