// Stand-in for UnityEngine.UI: the texts that the scripts read and write; the example prints them.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class InputField : Component
    {
        public string text;
    }
}
