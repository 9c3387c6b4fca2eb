using System.Collections.Generic;
using UnityEngine;

namespace AFramework
{
    /// <summary>
    /// Every instance registers itself in a static dictionary keyed by id when the attribute is
    /// constructed.
    /// </summary>
    public class ShowVar : PropertyAttribute
    {
        /// <summary>
        /// true if this attribute should allow this variable to be shown or not
        /// </summary>
        public bool show = true;
        /// <summary>
        /// dictionary containing every 'ShowVar' attribute tagged in the code, keyed by its id
        /// </summary>
        public static Dictionary<int, ShowVar> showVarDictionary = new Dictionary<int, ShowVar>();

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="_id">id for accessing this variable attribute</param>
        public ShowVar(int _id)
        {
            // A later construction with the same id, as when the engine re-queries the field's
            // attributes, replaces the earlier entry.
            showVarDictionary[_id] = this;
        }
    }

}
