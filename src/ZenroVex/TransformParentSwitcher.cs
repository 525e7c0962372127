/*
 * Adds the parent to what TransformSwitcher saves and restores for each state.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ZenroVex
{
    [ExecuteInEditMode]
    [DisallowMultipleComponent]
    public class TransformParentSwitcher : TransformSwitcher
    {
        protected override void Write()
        {
            transformStates[GetStateIndex(CurrentStateId)].Parent = transform.parent;
            base.Write();
        }

        protected override void CopyStateData(string fromId, string toId)
        {
            transformStates[GetStateIndex(toId)].Parent = transformStates[GetStateIndex(fromId)].Parent;
            base.CopyStateData(fromId, toId);
        }

        protected override void Use()
        {
            if (transformStates[GetStateIndex(CurrentStateId)].Clean) return;

            // Re-parenting comes first because SetParent keeps the world pose and changes local
            // values, which base.Use then overwrites with the stored ones. A null parent moves the
            // object to the scene root.
            transform.SetParent(transformStates[GetStateIndex(CurrentStateId)].Parent);
            base.Use();
        }
    }
}
