// Stand-in for UnityEngine.Resources and TextAsset: Load reads the game's data files that the
// build copies from src/Resources/ beside the program.
using System;
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            if (typeof(T) != typeof(TextAsset) || !Directory.Exists(dir))
            {
                return null;
            }
            foreach (string file in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
            {
                return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) } as T;
            }
            return null;
        }
    }
}
