// Stand-in for the Unity engine: UI widgets, scene loading, the video player and the Android
// namespace. It is not the engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; } = "";
    }

    public class Image : Behaviour
    {
        public Color color { get; set; } = new Color(1, 1, 1);
        public Material material { get; set; } = new Material();
    }

    public class RawImage : Behaviour
    {
        public Texture texture { get; set; }
    }

    public struct ColorBlock
    {
        public Color highlightedColor { get; set; }
    }

    public class Button : Behaviour
    {
        public ColorBlock colors { get; set; }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>A load takes effect at the end of the frame: the scene's objects go, the new scene is built.</summary>
    public static class SceneManager
    {
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();

        /// <summary>The host registers each screen's builder; its build index is its rank.</summary>
        public static void Register(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

        public static void LoadScene(string sceneName) { Engine.sceneSuivante = scenes.First(s => s.Key == sceneName).Value; }
        public static void LoadScene(int sceneBuildIndex) { Engine.sceneSuivante = scenes[sceneBuildIndex].Value; }
    }
}

namespace UnityEngine.Video
{
    /// <summary>No decoder: Prepare readies a blank frame texture at once, Play marks the video as playing.</summary>
    public class VideoPlayer : Behaviour
    {
        public bool isPrepared { get; private set; }
        public bool isPlaying { get; private set; }
        public Texture texture { get; private set; }

        public void Prepare()
        {
            texture = new Texture2D(1, 1);
            isPrepared = true;
        }

        public void Play() { isPlaying = true; }
    }
}

namespace UnityEngine.Android
{
    /// <summary>Only so that the scripts' "using UnityEngine.Android" compiles; nothing in it is called.</summary>
    public static class Permission { }
}
