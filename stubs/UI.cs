// Stand-in for Unity's UI components: Text, Slider, Image (plain, written from the game's calls).
namespace UnityEngine.UI
{
    /// <summary>A UI label.</summary>
    public class Text : Behaviour
    {
        public string text { get; set; } = "";
    }

    /// <summary>A UI slider.</summary>
    public class Slider : Behaviour
    {
        public float value { get; set; }
    }

    /// <summary>A UI image.</summary>
    public class Image : Behaviour
    {
        public Sprite sprite { get; set; }

        public bool preserveAspect { get; set; }
    }
}
