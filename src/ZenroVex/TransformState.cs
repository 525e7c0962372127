/*
 * Stores one Transform snapshot for a state id: local position, local Euler angles, local scale
 * and parent, each behind a plain get/set property.
 */
using UnityEngine;

namespace ZenroVex
{
    [System.Serializable]
    public class TransformState : StateData
    {
        [SerializeField]
        private Vector3 localPosition;

        /// <summary>
        /// Rotation is kept as Euler angles, as read from Transform.localEulerAngles.
        /// </summary>
        [SerializeField]
        private Vector3 localEulerAngles;

        [SerializeField]
        private Vector3 localScale;

        /// <summary>
        /// Only TransformParentSwitcher reads or writes this; TransformSwitcher leaves it
        /// untouched.
        /// </summary>
        [SerializeField]
        private Transform parent;




        public TransformState(string name) : base(name)
        {
        }




        public Vector3 LocalPosition
        {
            get
            {
                return localPosition;
            }

            set
            {
                localPosition = value;
            }
        }

        public Vector3 LocalEulerAngles
        {
            get
            {
                return localEulerAngles;
            }

            set
            {
                localEulerAngles = value;
            }
        }

        public Vector3 LocalScale
        {
            get
            {
                return localScale;
            }

            set
            {
                localScale = value;
            }
        }

        public Transform Parent
        {
            get
            {
                return parent;
            }

            set
            {
                parent = value;
            }
        }
    }
}
