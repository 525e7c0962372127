/*
 * Keeps one TransformState per state id and switches the object's local position, rotation and
 * scale between them under the base Switcher. Write records those three values in edit mode. Use
 * restores them when the state id changes, unless the state was never written.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

namespace ZenroVex
{
    [ExecuteInEditMode]
    [DisallowMultipleComponent]
    [RequireComponent(typeof(Transform))]
    public class TransformSwitcher : Switcher
    {
        /// <summary>
        /// Protected so TransformParentSwitcher can store the parent in the same states.
        /// </summary>
        [SerializeField]
        [HideInInspector]
        protected List<TransformState> transformStates = new List<TransformState>();

        #region switcher API
        protected override List<StateData> States { get { return transformStates.Cast<StateData>().ToList(); } }

        protected override void Write()
        {
            transformStates[GetStateIndex(CurrentStateId)].Clean = false;
            transformStates[GetStateIndex(CurrentStateId)].LocalPosition = transform.localPosition;
            transformStates[GetStateIndex(CurrentStateId)].LocalEulerAngles = transform.localEulerAngles;
            transformStates[GetStateIndex(CurrentStateId)].LocalScale = transform.localScale;
        }

        protected override void Use()
        {
            // A never-written state is skipped, so its default zero scale is never applied. In
            // edit mode Write then saves the current transform into it.
            if (transformStates[GetStateIndex(CurrentStateId)].Clean) return;

            transform.localPosition = transformStates[GetStateIndex(CurrentStateId)].LocalPosition;
            transform.localEulerAngles = transformStates[GetStateIndex(CurrentStateId)].LocalEulerAngles;
            transform.localScale = transformStates[GetStateIndex(CurrentStateId)].LocalScale;
        }

        protected override void CopyStateData(string fromId, string toId)
        {
            // Clean is copied as well, so an unwritten source leaves the target skipped by Use.
            // The parent is not copied here.
            transformStates[GetStateIndex(toId)].Clean = transformStates[GetStateIndex(fromId)].Clean;
            transformStates[GetStateIndex(toId)].LocalPosition = transformStates[GetStateIndex(fromId)].LocalPosition;
            transformStates[GetStateIndex(toId)].LocalEulerAngles = transformStates[GetStateIndex(fromId)].LocalEulerAngles;
            transformStates[GetStateIndex(toId)].LocalScale = transformStates[GetStateIndex(fromId)].LocalScale;
        }

        protected override void AddState(string name)
        {
            transformStates.Add(new TransformState(name));
        }

        #endregion switcher API
    }
}
