// Stand-in for the Unity engine, written for this game: UI parts that keep their state, and
// scene loading.
using System;

namespace UnityEngine.UI
{
    public class Slider : Behaviour
    {
        float max = 1f, current;

        public float maxValue
        {
            get => max;
            set
            {
                max = value;
                current = Math.Clamp(current, 0f, max);
            }
        }

        public float value { get => current; set => current = Math.Clamp(value, 0f, max); }
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class CanvasRenderer : Component
    {
        float alpha = 1f;
        public void SetAlpha(float value) => alpha = value;
        public float GetAlpha() => alpha;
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
        /// <summary>The scene is replaced at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.RequestScene(sceneBuildIndex);
        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.activeScene };
    }
}
