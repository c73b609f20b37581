// Stand-in for Unity's scene manager, Unity UI and TextMeshPro, and the host's scene builders.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static System.Action[] builders;

        /// <summary>
        /// Swaps the scene at once, within the call, where Unity's LoadScene finishes in the next
        /// frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.objects.Clear();
            builders[sceneBuildIndex]();
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            AsyncOperation load = new() { sceneBuildIndex = sceneBuildIndex };
            Engine.loads.Add(load);
            return load;
        }
    }
}

namespace UnityEngine.UI
{
    public class Slider : Component
    {
        public float value;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text = "";
    }
}
