// Plain stand-in for the Unity engine (headless): GUI.Label, WWW without network, MovieTexture, TextAsset.
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class GUI
    {
        /// <summary>Host side: the last label drawn, where, and how many were drawn.</summary>
        public static string LastLabel { get; set; }
        public static Rect LastLabelRect { get; set; }
        public static int LabelCount { get; set; }

        public static void Label(Rect position, string text)
        {
            LastLabel = text;
            LastLabelRect = position;
            LabelCount++;
        }
    }

    /// <summary>No network: done at once, without error, with a blank texture.</summary>
    public class WWW
    {
        Texture2D _texture;
        public WWW(string url) { this.url = url; }
        public string url { get; }
        public bool isDone => true;
        public Texture2D texture => _texture ??= new Texture2D(1, 1) { name = Path.GetFileNameWithoutExtension(url ?? "") };
    }

    /// <summary>isPlaying between Play and Stop.</summary>
    public class MovieTexture : Texture
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    /// <summary>Host side: TextAsset.FromFile(path); text decodes the bytes as UTF-8.</summary>
    public class TextAsset : Object
    {
        byte[] _bytes = new byte[0];

        public TextAsset() { }

        public static TextAsset FromFile(string path) =>
            new TextAsset { _bytes = File.ReadAllBytes(path), name = Path.GetFileNameWithoutExtension(path) };

        public byte[] bytes => (byte[])_bytes.Clone();

        public string text
        {
            get
            {
                using var reader = new StreamReader(new MemoryStream(_bytes), Encoding.UTF8, true);
                return reader.ReadToEnd();
            }
        }

        public override string ToString() => text;
    }
}
