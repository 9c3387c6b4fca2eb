/*
 * Inspector attribute that records a sibling field's name and an integer, such as an enum's
 * underlying value.
 */
using UnityEngine;

namespace AFramework
{
    public class ShowIfEnum : PropertyAttribute
    {
        public string variableName;
        public int value;

        public ShowIfEnum(string _variableName, int _value)
        {
            variableName = _variableName;
            value = _value;
        }
    }
}
