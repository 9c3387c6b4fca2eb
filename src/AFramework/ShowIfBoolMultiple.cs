/*
 * Inspector attribute that pairs field names with expected bools, plus a flag that defaults to
 * false.
 */
using UnityEngine;

namespace AFramework
{
    public class ShowIfBoolMultiple : PropertyAttribute
    {
        public string[] variableNames;
        public bool[] values;
        public bool any;

        public ShowIfBoolMultiple(string[] _variableNames, bool[] _values, bool _any = false)
        {
            variableNames = _variableNames;
            values = _values;
            any = _any;
        }
    }
}
