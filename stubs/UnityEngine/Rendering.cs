// Stand-in for the Unity engine: Sprite, SpriteRenderer, TextMesh (data only; nothing is drawn).
namespace UnityEngine
{
    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }
}
