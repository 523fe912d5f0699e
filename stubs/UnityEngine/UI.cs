// A plain stand-in for Unity's UI: the fields the scripts set, for a host to show.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = new Color(0.2f, 0.2f, 0.2f);
    }

    public class Image : MonoBehaviour
    {
    }

    public class Button : MonoBehaviour
    {
        /// <summary>A click reaches the button's handler only while this is set and the button is shown.</summary>
        public bool interactable { get; set; } = true;
    }
}
