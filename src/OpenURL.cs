using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Opens the Inspector-set URL when clicked, or when called from a UI event.
/// </summary>
public class OpenURL : MonoBehaviour
{
    public string URL; // specify your URL in the Inspector window or change this to a script variable.

    /// <summary>
    /// Unity calls this only if the object has a Collider, so an object without one needs a button
    /// to call OnOpenURL.
    /// </summary>
    public void OnMouseDown()
    {
        Debug.Log("open");
        OnOpenURL();
    }

    public void OnOpenURL() // this could be attached to a button OnClick() UnityEvent.
    {
        Debug.Log("open");
        Application.OpenURL(URL);
    }


}
