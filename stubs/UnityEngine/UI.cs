// Stand-in for Unity's UI (UnityEngine.UI), not Unity itself: the two components the scripts use.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = string.Empty;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}
