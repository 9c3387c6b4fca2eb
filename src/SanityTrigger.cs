/*
 * Base for sanity effects; Deactivate runs the subclass's DeactivateInternal, then invokes
 * onDeactivated if a listener is set.
 */
using UnityEngine;

public abstract class SanityTrigger : MonoBehaviour
{
    public System.Action onDeactivated;
    public abstract void Activate();
    public abstract void DeactivateInternal();

    public void Deactivate()
    {
        DeactivateInternal();
        onDeactivated?.Invoke();
    }
}
