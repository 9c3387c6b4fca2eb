// Stand-in for the Unity engine's UI components: they hold what the scripts set and draw nothing.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
        public Color color = new Color(1, 1, 1);
    }

    public class Image : Component
    {
        public Color color = new Color(1, 1, 1);
        public Sprite sprite;
    }

    public class Button : Component { }
}
