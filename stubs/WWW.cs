// Stand-in for Unity's WWW, WWWForm and AssetBundle: real requests through the framework's
// WebClient (a form is a POST), and file paths read from disk. A bundle here is a plain text file
// whose lines are the names of the sprites of the atlas it holds; an empty file is no bundle.
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly NameValueCollection fields = new NameValueCollection();

        public void AddField(string fieldName, string value)
        {
            fields.Add(fieldName, value);
        }
    }

    /// <summary>Requests at once, so it is done by the frame after the one that made it.</summary>
    public class WWW : IDisposable
    {
        public readonly string text = "";
        public readonly string error;

        public WWW(string url, WWWForm form = null)
        {
            try
            {
                byte[] bytes;
                if (File.Exists(url)) bytes = File.ReadAllBytes(url);
                else using (WebClient client = new WebClient())
                    bytes = form == null ? client.DownloadData(url) : client.UploadValues(url, form.fields);
                text = Encoding.UTF8.GetString(bytes);
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            return new WWW(url);
        }

        public AssetBundle assetBundle
        {
            get { return text.Trim().Length == 0 ? null : new AssetBundle(text); }
        }

        public void Dispose()
        {
        }
    }

    public class AssetBundle
    {
        readonly string[] lines;

        internal AssetBundle(string text)
        {
            lines = text.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0).ToArray();
        }

        /// <summary>The atlas named name, with this bundle's sprites.</summary>
        public Object Load(string name, Type type)
        {
            UIAtlas atlas = new GameObject(name).AddComponent<UIAtlas>();
            atlas.spriteNames.AddRange(lines);
            return atlas;
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
        }
    }
}
