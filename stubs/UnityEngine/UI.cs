// Stand-in for Unity's engine: the canvas and the UI's texts and scrollbars.
namespace UnityEngine
{
    public class Canvas : Behaviour { }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }

    public class Scrollbar : MonoBehaviour
    {
        public float size = 1;
    }
}
