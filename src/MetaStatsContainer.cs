/*
 * Serializable group of a paid flag, two Text fields and a Button.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class MetaStatsContainer
{
    public bool Paid;
    public Text Name;
    public Text Value;
    public Button Button;
}
