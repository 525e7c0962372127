using System;
using UnityEngine;

namespace ZenroVex
{
    /// <summary>
    /// Serializable so subclasses are stored inside switcher lists; the id ties an entry to a state
    /// name.
    /// </summary>
    [System.Serializable]
    public abstract class StateData
    {
        [SerializeField]
        private string id = string.Empty;

        /// <summary>
        /// New states start clean so Use skips them until Write stores real values.
        /// </summary>
        [SerializeField]
        private bool clean = true;


        public string Id { get { return id; } }
        /// <summary>
        /// If true, no data has been written for this state yet and it is not used.
        /// </summary>
        public bool Clean { get { return clean; } set { clean = value; } }

        public StateData(string id)
        {
            this.id = id;
        }
    }
}
