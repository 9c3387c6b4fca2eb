/*
 * Inspector attribute that records a sibling field's name and the bool value to compare with,
 * defaulting to true.
 */
using UnityEngine;

namespace AFramework
{
    public class ShowIfBool : PropertyAttribute
    {
        public string variableName;
        public bool value;

        public ShowIfBool(string _variableName, bool _value = true)
        {
            variableName = _variableName;
            value = _value;
        }
    }
}
