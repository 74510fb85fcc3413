// Stand-in for UnityEngine.Resources: loads the text files copied into Resources beside the program.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            if (string.IsNullOrEmpty(path) || !System.IO.Directory.Exists(folder))
                return null;
            foreach (string file in System.IO.Directory.GetFiles(folder, path + ".*"))
                return new TextAsset(File.ReadAllText(file)) { name = path };
            return null;
        }
    }
}
