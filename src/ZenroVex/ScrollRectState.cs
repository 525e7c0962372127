/*
 * Holds one saved snapshot of a Unity ScrollRect's settings for a single state id. A switcher
 * copies the live component into it and later pushes it back. Each private field mirrors one
 * ScrollRect property of the same type. The public properties are plain get/set pairs with no
 * checks. The class is serializable, so snapshots persist with the object that owns the switcher.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ZenroVex
{
	[System.Serializable]
	public class ScrollRectState : StateData
    {
        /// <summary>
        /// Content, viewport and both scrollbars are stored as object references, not copies, so a
        /// state points at the same scene objects the ScrollRect used when it was written.
        /// </summary>
        [SerializeField]
        private RectTransform content;

        [SerializeField]
        private bool horizontal;

        [SerializeField]
        private bool vertical;

        /// <summary>
        /// Uses ScrollRect's own MovementType enum, so the value can be assigned back without
        /// conversion.
        /// </summary>
        [SerializeField]
        private ScrollRect.MovementType movementType;

        [SerializeField]
        private float elasticity;

        [SerializeField]
        private bool inertia;

        [SerializeField]
        private float decelerationRate;

        [SerializeField]
        private float scrollSensitivity;

        [SerializeField]
        private RectTransform viewport;

        [SerializeField]
        private Scrollbar horizontalScrollbar;

        [SerializeField]
        private Scrollbar verticalScrollbar;




        /// <summary>
        /// The name becomes the state's id, and GetStateIndex finds the state only by an exact
        /// match on it.
        /// </summary>
        public ScrollRectState(string name) : base(name)
        {
        }




        public RectTransform Content
        {
            get
            {
                return content;
            }

            set
            {
                content = value;
            }
        }

        public bool Horizontal
        {
            get
            {
                return horizontal;
            }

            set
            {
                horizontal = value;
            }
        }

        public bool Vertical
        {
            get
            {
                return vertical;
            }

            set
            {
                vertical = value;
            }
        }

        public ScrollRect.MovementType MovementType
        {
            get
            {
                return movementType;
            }

            set
            {
                movementType = value;
            }
        }

        public float Elasticity
        {
            get
            {
                return elasticity;
            }

            set
            {
                elasticity = value;
            }
        }

        public bool Inertia
        {
            get
            {
                return inertia;
            }

            set
            {
                inertia = value;
            }
        }

        public float DecelerationRate
        {
            get
            {
                return decelerationRate;
            }

            set
            {
                decelerationRate = value;
            }
        }

        public float ScrollSensitivity
        {
            get
            {
                return scrollSensitivity;
            }

            set
            {
                scrollSensitivity = value;
            }
        }

        public RectTransform Viewport
        {
            get
            {
                return viewport;
            }

            set
            {
                viewport = value;
            }
        }

        public Scrollbar HorizontalScrollbar
        {
            get
            {
                return horizontalScrollbar;
            }

            set
            {
                horizontalScrollbar = value;
            }
        }

        public Scrollbar VerticalScrollbar
        {
            get
            {
                return verticalScrollbar;
            }

            set
            {
                verticalScrollbar = value;
            }
        }
    }
}
