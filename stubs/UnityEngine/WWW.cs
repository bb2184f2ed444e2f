// Stand-in for Unity's WWW: reads files; http(s)://host/path reads <www root>/host/path. No network.
using System;
using System.IO;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        byte[] data = new byte[0];
        string err;
        int frame = Time.frameCount;

        public string url
        {
            get; private set;
        }
        public bool isDone
        {
            get
            {
                return Time.frameCount > frame;
            }
        }
        public string error
        {
            get
            {
                return isDone ? err : null;
            }
        }
        public byte[] bytes
        {
            get
            {
                return isDone ? data : new byte[0];
            }
        }
        public string text
        {
            get
            {
                return new System.Text.UTF8Encoding(false).GetString(bytes).TrimStart('\uFEFF');
            }
        }
        public AssetBundle assetBundle
        {
            get
            {
                // Only a named AssetBundle, with none of the downloaded bytes read, unlike Unity,
                // which loads the bundle from them.
                return isDone && err == null ? new AssetBundle { name = url } : null;
            }
        }

        // Done after the next frame; a missing file answers like a 404.
        public WWW(string url)
        {
            string path = url.StartsWith("file://") ? url.Substring(7) : url;
            this.url = url;
            if (url.StartsWith("http://") || url.StartsWith("https://"))
            {
                path = Path.Combine(Root, url.Substring(url.IndexOf("//") + 2).Split('?')[0]);
            }
            if (File.Exists(path))
            {
                data = File.ReadAllBytes(path);
            }
            else
            {
                err = "404 Not Found";
            }
        }

        // An answer with the given text and error, as a server stand-in gives it.
        public static WWW FromText(string url, string text, string error)
        {
            WWW w = new WWW("");
            w.url = url;
            w.data = System.Text.Encoding.UTF8.GetBytes(text);
            w.err = error;
            return w;
        }

        // env WWW_ROOT, else the first stubs/www above the working or program folder.
        public static string Root
        {
            get
            {
                string root = Environment.GetEnvironmentVariable("WWW_ROOT");
                foreach (string start in new string[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
                {
                    DirectoryInfo d = new DirectoryInfo(start);
                    for (; string.IsNullOrEmpty(root) && d != null; d = d.Parent)
                    {
                        if (Directory.Exists(Path.Combine(d.FullName, "stubs", "www")))
                        {
                            root = Path.Combine(d.FullName, "stubs", "www");
                        }
                    }
                }
                return string.IsNullOrEmpty(root) ? Path.GetFullPath(Path.Combine("stubs", "www")) : root;
            }
        }

        /// <summary>
        /// Empty here; Unity's Dispose aborts the download and frees it.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
