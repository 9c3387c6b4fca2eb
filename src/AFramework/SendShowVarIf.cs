/*
 * Inspector attribute that records an id, a field name, and either a bool or an integer value for
 * a property drawer.
 */
using UnityEngine;

namespace AFramework
{
    public class SendShowVarIf : PropertyAttribute
    {
        public int id;
        public string variableToShow;
        public bool boolValue;
        public int intValue;

        public SendShowVarIf(int _id, string _variableToShowName, bool _boolValue = true)
        {
            id = _id;
            variableToShow = _variableToShowName;
            boolValue = _boolValue;
            intValue = 0;
        }

        /// <summary>
        /// The integer overload sets boolValue to false, and the bool overload sets intValue to
        /// zero, so both fields always hold a value.
        /// </summary>
        public SendShowVarIf(int _id, string _variableToShowName, int _intValue)
        {
            id = _id;
            variableToShow = _variableToShowName;
            intValue = _intValue;
            boolValue = false;
        }
    }
}
