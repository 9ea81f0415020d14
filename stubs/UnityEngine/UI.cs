// A stand-in for the Unity engine, not the engine: the UI and scene loading that src/ calls.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Slider : Component
    {
        float current = 1;
        // The handlers the scene wires to the slider; setting value calls them, as moving the slider does.
        public System.Action onValueChanged;

        public float value
        {
            get => current;
            set
            {
                current = value;
                onValueChanged?.Invoke();
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        static int active;
        public static Scene GetActiveScene() => new Scene { buildIndex = active };

        // Destroys the scene before, makes the new one (Awake as each behaviour is added), then starts it.
        public static void LoadScene(int sceneBuildIndex)
        {
            GameObject.scene.ForEach(Object.Destroy);
            GameObject.scene.Clear();
            Host.scenes[active = sceneBuildIndex]();
            Host.StartNew();
        }
    }
}
