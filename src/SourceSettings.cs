using System;
using UnityEngine;

/// <summary>
/// Serializable clip and volume for one sound effect.
/// </summary>
[Serializable]
public class SourceSettings
{
    public AudioClip Clip;
    public float Volume = 1;
}
