/*
 * Inspector marker attribute with no data; only its presence matters.
 */
using UnityEngine;

namespace AFramework
{
    public class SetIfBool : PropertyAttribute
    {
        public SetIfBool()
        {

        }
    }
}
