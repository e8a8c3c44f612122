// Stand-in for Unity's scene management namespace (plain; the game only names it).
namespace UnityEngine.SceneManagement
{
    /// <summary>Scene loading. This game builds one scene and loads no other.</summary>
    public static class SceneManager
    {
    }
}
