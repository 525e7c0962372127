/*
 * Stores one saved snapshot of a Unity UI Text component's settings for a single state id.
 * TextSwitcher uses it to write the live Text into a state and apply it back later. Each private
 * field mirrors the Text property of the same name and type. Each public property is a plain
 * get/set pair with no checks or clamping.
 */
using UnityEngine;

namespace ZenroVex
{
    [System.Serializable]
    public class TextState : StateData
    {
        /// <summary>
        /// Starts as an empty string rather than null, unlike the reference fields below, which
        /// start as null.
        /// </summary>
        [SerializeField]
        private string text = string.Empty;

        /// <summary>
        /// Font and Material are stored as asset references, so every state that saved the same
        /// font points at the same asset.
        /// </summary>
        [SerializeField]
        private Font font;

        /// <summary>
        /// FontStyle, TextAnchor and the two wrap-mode enums are Unity's own types, so values pass
        /// between state and Text without conversion.
        /// </summary>
        [SerializeField]
        private FontStyle fontStyle;

        [SerializeField]
        private int fontSize;

        [SerializeField]
        private float lineSpacing;

        [SerializeField]
        private bool supportRichText;

        [SerializeField]
        private TextAnchor alignment;

        [SerializeField]
        private bool alignByGeometry;

        [SerializeField]
        private HorizontalWrapMode horizontalOverflow;

        [SerializeField]
        private VerticalWrapMode verticalOverflow;

        /// <summary>
        /// The best-fit flag and its two size bounds are saved and applied together by
        /// TextSwitcher, so a state restores the whole best-fit setup at once.
        /// </summary>
        [SerializeField]
        private bool resizeTextForBestFit;

        [SerializeField]
        private int resizeTextMaxSize;

        [SerializeField]
        private int resizeTextMinSize;

        [SerializeField]
        private Color color;

        [SerializeField]
        private Material material;

        /// <summary>
        /// Saved per state, so whether the text receives pointer events can differ between states.
        /// </summary>
        [SerializeField]
        private bool raycastTarget;




        /// <summary>
        /// The name becomes the id through the base constructor, and lookups compare it exactly.
        /// </summary>
        public TextState(string name) : base(name)
        {
        }



        public string Text
        {
            get
            {
                return text;
            }

            set
            {
                text = value;
            }
        }

        public Font Font
        {
            get
            {
                return font;
            }

            set
            {
                font = value;
            }
        }

        public FontStyle FontStyle
        {
            get
            {
                return fontStyle;
            }

            set
            {
                fontStyle = value;
            }
        }

        public int FontSize
        {
            get
            {
                return fontSize;
            }

            set
            {
                fontSize = value;
            }
        }

        public float LineSpacing
        {
            get
            {
                return lineSpacing;
            }

            set
            {
                lineSpacing = value;
            }
        }

        public bool SupportRichText
        {
            get
            {
                return supportRichText;
            }

            set
            {
                supportRichText = value;
            }
        }

        public TextAnchor Alignment
        {
            get
            {
                return alignment;
            }

            set
            {
                alignment = value;
            }
        }

        public bool AlignByGeometry
        {
            get
            {
                return alignByGeometry;
            }

            set
            {
                alignByGeometry = value;
            }
        }

        public HorizontalWrapMode HorizontalOverflow
        {
            get
            {
                return horizontalOverflow;
            }

            set
            {
                horizontalOverflow = value;
            }
        }

        public VerticalWrapMode VerticalOverflow
        {
            get
            {
                return verticalOverflow;
            }

            set
            {
                verticalOverflow = value;
            }
        }

        public bool ResizeTextForBestFit
        {
            get
            {
                return resizeTextForBestFit;
            }

            set
            {
                resizeTextForBestFit = value;
            }
        }

        public int ResizeTextMaxSize
        {
            get
            {
                return resizeTextMaxSize;
            }

            set
            {
                resizeTextMaxSize = value;
            }
        }

        public int ResizeTextMinSize
        {
            get
            {
                return resizeTextMinSize;
            }

            set
            {
                resizeTextMinSize = value;
            }
        }

        public Color Color
        {
            get
            {
                return color;
            }

            set
            {
                color = value;
            }
        }

        public Material Material
        {
            get
            {
                return material;
            }

            set
            {
                material = value;
            }
        }

        public bool RaycastTarget
        {
            get
            {
                return raycastTarget;
            }

            set
            {
                raycastTarget = value;
            }
        }
    }
}
