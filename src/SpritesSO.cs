using UnityEngine;

/// <summary>
/// Both methods are empty.
/// </summary>
public class SpritesSO : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
