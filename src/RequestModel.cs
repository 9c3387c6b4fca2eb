/*
 * Request record holding a name, a numeric ID and a sprite, all set once by the constructor.
 */
using UnityEngine;

public class RequestModel
{
    public string Name { get; private set; }
    
    public int ID { get; private set; }
    
    public Sprite Sprite { get; private set; }

    public RequestModel(string name, int id, Sprite sprite)
    {
        Name = name;
        ID = id;
        Sprite = sprite;
    }

}
