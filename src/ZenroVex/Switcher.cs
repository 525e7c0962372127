/*
 * Base for components that keep one saved snapshot per state id and swap a target between them.
 * Awake and every LateUpdate run Process. Process creates missing states for the selected set,
 * copies data across if the set was changed in the Inspector, and calls Use when
 * OrientationChangeHandler reports a different current id. Outside play mode it ends with Write,
 * so editor edits to the target are recorded into the current state every frame.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZenroVex
{
    [ExecuteInEditMode]
    public abstract class Switcher : MonoBehaviour
    {
        [SerializeField]
        private StatesSet statesSet;

        /// <summary>
        /// Null means no set has been recorded yet, in which case a set change copies nothing.
        /// </summary>
        [SerializeField]
        [HideInInspector]
        private StatesSet? previousStatesSet;


        protected abstract List<StateData> States { get; }

        [SerializeField]
        [HideInInspector]
        private string currentStateId = string.Empty;

        public StatesSet CurrentStatesSet {  get { return statesSet; } }
        public string CurrentStateId { get { return currentStateId; } }




        #region unity API

        /// <summary>
        /// Unity calls Reset when the component is added or reset in the editor. Only then, with no
        /// states yet, the set defaults to LastChoice, an int cast back to StatesSet.
        /// </summary>
        protected virtual void Reset()
        {
            if (!Application.isPlaying && States.Count == 0)
                statesSet = (StatesSet)OrientationChangeHandler.LastChoice;
        }

        protected virtual void Awake()
        {
            Process();
        }

        protected virtual void LateUpdate()
        {
            Process();
        }

        #endregion unity API




        #region private

        /// <summary>
        /// Linear search by id that throws UnityException instead of returning -1, so callers index
        /// the subclass list directly.
        /// </summary>
        protected int GetStateIndex(string id)
        {
            for (int i = 0; i < States.Count; i++)
            {
                if (States[i].Id == id)
                {
                    return i;
                }
            }

            throw new UnityException("Not found current state index! Id = " + id);
        }

        private void Process()
        {
            CreateMissingStates();

            StatesSetTransference();

            // Use runs before Write, so on a switch the new state's values are applied before the
            // edit-mode Write reads the target back. Reversed, Write would overwrite the new state
            // with the old state's values. If the new state is Clean, Use does nothing, and Write
            // saves the target's current values into it.
            if (currentStateId != OrientationChangeHandler.GetCurrentStateId(statesSet))
            {
                currentStateId = OrientationChangeHandler.GetCurrentStateId(statesSet);
                Use();
            }

            if (!Application.isPlaying) Write();
        }

        /// <summary>
        /// Only adds states and never removes them, so the previous set's states stay available as
        /// copy sources.
        /// </summary>
        private void CreateMissingStates()
        {
            foreach (string id in OrientationChangeHandler.GetStatesSetIdWithNames(statesSet).Keys)
            {
                if (ContainsId(id))
                    continue;

                AddState(id);
            }
        }

        private void StatesSetTransference()
        {
            // A null previous set compares as different, so the first call reaches here but copies
            // nothing.
            if (previousStatesSet != statesSet)
            {
                // With Editor UI (Inspector window) user can change statesSet field value. This case handle this change.
                if (previousStatesSet != null)
                {
                    // Example: going from PortraitLandscapePhoneTablet to PhoneTablet while
                    // IsLandscape is true copies LandscapePhone into Phone and LandscapeTablet
                    // into Tablet. PortraitLandscape to PhoneTablet, or back, copies nothing.
                    // Targets exist because CreateMissingStates already ran for the new set.
                    switch (previousStatesSet)
                    {
                        case ZenroVex.StatesSet.PortraitLandscape:
                            switch (statesSet)
                            {
                                case ZenroVex.StatesSet.PhoneTablet:
                                    break;
                                case ZenroVex.StatesSet.PortraitLandscapePhoneTablet:
                                    CopyStateData("Portrait", "PortraitPhone");
                                    CopyStateData("Portrait", "PortraitTablet");
                                    CopyStateData("Landscape", "LandscapePhone");
                                    CopyStateData("Landscape", "LandscapeTablet");
                                    break;
                            }
                            break;


                        case ZenroVex.StatesSet.PortraitLandscapePhoneTablet:
                            switch (statesSet)
                            {
                                case ZenroVex.StatesSet.PhoneTablet:
                                    CopyStateData(OrientationChangeHandler.IsLandscape ? "LandscapePhone" : "PortraitPhone", "Phone");
                                    CopyStateData(OrientationChangeHandler.IsLandscape ? "LandscapeTablet" : "PortraitTablet", "Tablet");
                                    break;
                                case ZenroVex.StatesSet.PortraitLandscape:
                                    CopyStateData(OrientationChangeHandler.IsTablet ? "PortraitTablet" : "PortraitPhone", "Portrait");
                                    CopyStateData(OrientationChangeHandler.IsTablet ? "LandscapeTablet" : "LandscapePhone", "Landscape");
                                    break;
                            }
                            break;


                        case ZenroVex.StatesSet.PhoneTablet:
                            switch (statesSet)
                            {
                                case ZenroVex.StatesSet.PortraitLandscape:
                                    break;
                                case ZenroVex.StatesSet.PortraitLandscapePhoneTablet:
                                    CopyStateData("Phone", "PortraitPhone");
                                    CopyStateData("Phone", "LandscapePhone");
                                    CopyStateData("Tablet", "PortraitTablet");
                                    CopyStateData("Tablet", "LandscapeTablet");
                                    break;
                            }
                            break;

                    }
                    // Stored only on a real change from a known set; Reset reads it for newly
                    // added switchers.
                    OrientationChangeHandler.LastChoice = (int)statesSet;
                }
            }
            previousStatesSet = statesSet;
        }

        private bool ContainsId(string id)
        {
            foreach (StateData state in States)
            {
                if (state.Id == id)
                    return true;
            }

            return false;
        }

        protected abstract void Write();
        protected abstract void Use();
        protected abstract void AddState(string name);
        protected abstract void CopyStateData(string fromId, string toId);
        #endregion private
    }
}
