/*
 * Empty internal class with no members.
 */
using UnityEngine;

internal class ScseneManager
{
}
