/*
 * Inspector attribute that records a sibling field's name and an integer, for a property drawer to
 * compare.
 */
using UnityEngine;

namespace AFramework
{
    public class HideIfEnum : PropertyAttribute
    {
        public string variableName;
        public int value;

        public HideIfEnum(string _variableName, int _value)
        {
            variableName = _variableName;
            value = _value;
        }
    }
}
