/*
 * On start, switches to the configured fullscreen resolution unless both of its dimensions are
 * zero.
 */
using UnityEngine;

public class ScreenController : MonoBehaviour
{
    [SerializeField]
    private Vector2Int fixedResolution = Vector2Int.zero;

    void Start()
    {
        if (fixedResolution != Vector2Int.zero)
        {
            Screen.SetResolution(fixedResolution.x, fixedResolution.y, true);
        }
    }
}
