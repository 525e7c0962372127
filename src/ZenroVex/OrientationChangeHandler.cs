using System;
using System.Collections.Generic;
using UnityEngine;

namespace ZenroVex
{
    /// <summary>
    /// Tells the switchers which state ids a states set has and which of them fits the screen now.
    /// </summary>
    public static class OrientationChangeHandler
    {
        /// <summary>
        /// Screens whose diagonal reaches this many inches count as tablets.
        /// </summary>
        private const float TabletInches = 7f;

        /// <summary>
        /// The states set chosen last in any switcher, as an int of StatesSet.
        /// </summary>
        public static int LastChoice { get; set; }

        /// <summary>
        /// Wider than tall.
        /// </summary>
        public static bool IsLandscape { get { return Screen.width > Screen.height; } }

        /// <summary>
        /// From the screen's diagonal in inches; with no dpi known the screen counts as a phone.
        /// </summary>
        public static bool IsTablet
        {
            get
            {
                if (Screen.dpi <= 0) return false;
                return Math.Sqrt((double)Screen.width * Screen.width + (double)Screen.height * Screen.height) / Screen.dpi >= TabletInches;
            }
        }

        /// <summary>
        /// State ids of the set, each with a readable name.
        /// </summary>
        public static Dictionary<string, string> GetStatesSetIdWithNames(StatesSet statesSet)
        {
            switch (statesSet)
            {
                case StatesSet.PhoneTablet:
                    return new Dictionary<string, string> { { "Phone", "Phone" }, { "Tablet", "Tablet" } };
                case StatesSet.PortraitLandscapePhoneTablet:
                    return new Dictionary<string, string>
                    {
                        { "PortraitPhone", "Portrait Phone" }, { "PortraitTablet", "Portrait Tablet" },
                        { "LandscapePhone", "Landscape Phone" }, { "LandscapeTablet", "Landscape Tablet" }
                    };
                default:
                    return new Dictionary<string, string> { { "Portrait", "Portrait" }, { "Landscape", "Landscape" } };
            }
        }

        /// <summary>
        /// The id of the set that fits the screen now.
        /// </summary>
        public static string GetCurrentStateId(StatesSet statesSet)
        {
            string orientation = IsLandscape ? "Landscape" : "Portrait";
            string device = IsTablet ? "Tablet" : "Phone";
            switch (statesSet)
            {
                case StatesSet.PhoneTablet:
                    return device;
                case StatesSet.PortraitLandscapePhoneTablet:
                    return orientation + device;
                default:
                    return orientation;
            }
        }
    }
}
