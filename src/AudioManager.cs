/*
 * Keeps the first AudioManager to wake as the shared instance, destroys the object of any later
 * one, and plays a SourceSettings clip at a position through AudioSource.PlayClipAtPoint.
 */
using UnityEngine;

/// <summary>
/// Singleton that plays one-shot sound effects at a position.
/// </summary>
public class AudioManager : MonoBehaviour
{
    private static AudioManager instance;

    public static AudioManager Instance { get => instance; }

    private void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
        }
        else
        {
            instance = this;
        }
    }

    public void SoundEffect(Vector3 position, SourceSettings settings)
    {
        AudioSource.PlayClipAtPoint(settings.Clip, position, settings.Volume);
    }
}
