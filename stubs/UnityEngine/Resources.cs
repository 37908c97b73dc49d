// Stand-in for the Unity engine: resources, sound and the application's folders. It is not the engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Reads the files of the Resources folder beside the build: .txt as TextAsset, .png as Sprite,
    /// .wav as AudioClip.
    /// </summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            return Fichiers(Path.GetDirectoryName(path)).Where(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path))
                .Select(Charger).OfType<T>().FirstOrDefault();
        }

        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            return Fichiers(path).Select(Charger).Where(systemTypeInstance.IsInstanceOfType).ToArray();
        }

        static IEnumerable<string> Fichiers(string dossier)
        {
            string chemin = Path.Combine(AppContext.BaseDirectory, "Resources", dossier);
            return Directory.Exists(chemin) ? Directory.GetFiles(chemin).OrderBy(f => f) : Enumerable.Empty<string>();
        }

        static Object Charger(string fichier)
        {
            string nom = Path.GetFileNameWithoutExtension(fichier);
            switch (Path.GetExtension(fichier))
            {
                case ".txt": return new TextAsset(File.ReadAllText(fichier)) { name = nom };
                case ".png": return new Sprite { name = nom };
                case ".wav": return new AudioClip(DureeWav(File.ReadAllBytes(fichier))) { name = nom };
                default: return null;
            }
        }

        /// <summary>Seconds of sound: the size of the "data" chunk over the byte rate of the "fmt " chunk.</summary>
        static float DureeWav(byte[] wav)
        {
            int debit = 0;
            for (int i = 12; i + 8 <= wav.Length; i += 8 + BitConverter.ToInt32(wav, i + 4))
            {
                string morceau = Encoding.ASCII.GetString(wav, i, 4);
                if (morceau == "fmt ") debit = BitConverter.ToInt32(wav, i + 16);
                if (morceau == "data") return BitConverter.ToInt32(wav, i + 4) / (float)debit;
            }
            return 0;
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
        public override string ToString() { return text; }
    }

    public class Sprite : Object { }

    public class AudioClip : Object
    {
        public AudioClip(float length) { this.length = length; }
        public float length { get; }
    }

    /// <summary>No sound card: a clip plays for its length in game time.</summary>
    public class AudioSource : Behaviour
    {
        float debut = float.NegativeInfinity;
        public AudioClip clip { get; set; }
        public bool isPlaying { get { return clip != null && Time.time - debut < clip.length; } }
        public void Play() { debut = Time.time; }
    }

    /// <summary>Settings UNITY_DATA_PATH and UNITY_PERSISTENT_DATA_PATH; by default the build's folder and ~/.local/share/kiosk.</summary>
    public static class Application
    {
        public static string dataPath { get { return Dossier("UNITY_DATA_PATH", AppContext.BaseDirectory); } }

        public static string persistentDataPath
        {
            get { return Dossier("UNITY_PERSISTENT_DATA_PATH", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "kiosk")); }
        }

        static string Dossier(string reglage, string defaut)
        {
            return Path.TrimEndingDirectorySeparator(Directory.CreateDirectory(Environment.GetEnvironmentVariable(reglage) ?? defaut).FullName);
        }
    }
}
