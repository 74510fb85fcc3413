// Stand-in for UnityEngine.TextAsset: a text file's contents.
namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text;

        public TextAsset(string text) { this.text = text; }
        public override string ToString() { return text; }
    }
}
