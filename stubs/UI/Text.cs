// Stand-in for UnityEngine.UI.Text: draws nothing, keeps its text.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }
}
