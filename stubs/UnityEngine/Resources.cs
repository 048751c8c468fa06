// Stand-in for the Unity engine (Resources, PlayerPrefs, WWW, asset bundles), written from the game's callers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly byte[] m_bytes;

        internal TextAsset(byte[] bytes) { m_bytes = bytes; }

        public string text { get { return Encoding.UTF8.GetString(m_bytes).TrimStart('\uFEFF'); } }
    }

    public static class Resources
    {
        private static readonly string[] s_textExtensions = { ".txt", ".csv", ".bytes", ".xml", ".json", ".html", ".htm", ".yaml", ".fnt", ".tsv" };

        internal static readonly Dictionary<string, Object> s_loaded = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        // A prefab builder first, then a data file (a TextAsset); missing art is a blank placeholder, a missing data file null.
        public static Object Load(string path, Type systemTypeInstance)
        {
            Object loaded;
            if (!s_loaded.TryGetValue(path, out loaded) || loaded == null)
            {
                loaded = LoadAsset(path);
                if (loaded != null)
                {
                    s_loaded[path] = loaded;
                }
            }
            if (loaded is GameObject)
            {
                return AsType((GameObject)loaded, systemTypeInstance);
            }
            if (loaded != null)
            {
                return systemTypeInstance.IsInstanceOfType(loaded) ? loaded : null;
            }
            string key = path + "|" + systemTypeInstance.FullName;
            if ((!s_loaded.TryGetValue(key, out loaded) || loaded == null) && systemTypeInstance != typeof(TextAsset))
            {
                // Missing art gets a made-up object here, cached under the path and the type.
                // Unity's Resources.Load returns null for any asset it cannot find.
                loaded = Placeholder(Path.GetFileName(path), systemTypeInstance);
                s_loaded[key] = loaded;
            }
            return loaded;
        }

        private static Object LoadAsset(string path)
        {
            Func<GameObject> builder;
            if (EngineHost.Prefabs.TryGetValue(path, out builder))
            {
                GameObject prefab = BuildAsset(builder);
                prefab.name = Path.GetFileName(path);
                return prefab;
            }
            string file = FindFile(path);
            if (file != null && Array.IndexOf(s_textExtensions, Path.GetExtension(file).ToLowerInvariant()) >= 0)
            {
                TextAsset asset = new TextAsset(File.ReadAllBytes(file));
                asset.name = Path.GetFileName(path);
                return asset;
            }
            return null;
        }

        internal static GameObject BuildAsset(Func<GameObject> builder)
        {
            EngineHost.s_buildingAsset++;
            try
            {
                return builder();
            }
            finally
            {
                EngineHost.s_buildingAsset--;
            }
        }

        private static Object AsType(GameObject go, Type type)
        {
            if (type.IsInstanceOfType(go))
            {
                return go;
            }
            return typeof(Component).IsAssignableFrom(type) ? go.GetComponent(type) : null;
        }

        private static Object Placeholder(string name, Type type)
        {
            Object placeholder;
            if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                GameObject go = BuildAsset(() => new GameObject(name));
                placeholder = typeof(Component).IsAssignableFrom(type) ? go.AddComponent(type) : go;
            }
            else if (type == typeof(Texture) || type == typeof(Texture2D))
            {
                placeholder = new Texture2D(2, 2);
            }
            else
            {
                placeholder = (Object)Activator.CreateInstance(type, true);
            }
            placeholder.name = name;
            return placeholder;
        }

        private static string FindFile(string path)
        {
            string full = Path.Combine(EngineHost.ResourcesPath, path);
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir))
            {
                return null;
            }
            string[] files = Directory.GetFiles(dir, Path.GetFileName(full) + ".*");
            Array.Sort(files, StringComparer.Ordinal);
            foreach (string f in files)
            {
                if (Path.GetFileNameWithoutExtension(f) == Path.GetFileName(full) && !f.EndsWith(".meta"))
                {
                    return f;
                }
            }
            return null;
        }

        public static T[] LoadAll<T>(string path) where T : Object { return Array.ConvertAll(LoadAll(path, typeof(T)), o => (T)o); }

        // Every file in the folder and every prefab builder under it that gives the type.
        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            SortedSet<string> names = new SortedSet<string>(StringComparer.Ordinal);
            string prefix = path.TrimEnd('/') + "/";
            foreach (string key in EngineHost.Prefabs.Keys)
            {
                if (key.StartsWith(prefix) && key.IndexOf('/', prefix.Length) < 0)
                {
                    names.Add(key);
                }
            }
            string dir = Path.Combine(EngineHost.ResourcesPath, path);
            if (Directory.Exists(dir))
            {
                foreach (string f in Directory.GetFiles(dir))
                {
                    if (!f.EndsWith(".meta"))
                    {
                        names.Add(prefix + Path.GetFileNameWithoutExtension(f));
                    }
                }
            }
            List<Object> found = new List<Object>();
            foreach (string name in names)
            {
                Object o = Load(name, systemTypeInstance);
                if (o != null && systemTypeInstance.IsInstanceOfType(o))
                {
                    found.Add(o);
                }
            }
            return found.ToArray();
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            // Nothing is unloaded and the operation is finished at once, while Unity frees
            // unreferenced assets in the background.
            AsyncOperation op = new AsyncOperation();
            op.m_isDone = true;
            return op;
        }

    }

    public sealed class AssetBundle : Object
    {
        /// <summary>
        /// The bundle is always empty: Contains is false, Load gives null, LoadAll gives an empty
        /// array and Unload does nothing, where a Unity bundle serves and frees its assets.
        /// </summary>
        public bool Contains(string name) { return false; }
        public Object Load(string name, Type type) { return null; }
        public Object[] LoadAll(Type type) { return new Object[0]; }
        public void Unload(bool unloadAllLoadedObjects) { }
    }

    // Kept in PersistentPath/PlayerPrefs.txt, one "type key value" line each; written on Save.
    public static class PlayerPrefs
    {
        internal static Dictionary<string, object> s_values;

        private static string FilePath { get { return Path.Combine(EngineHost.PersistentPath, "PlayerPrefs.txt"); } }

        private static Dictionary<string, object> Values
        {
            get
            {
                if (s_values == null)
                {
                    s_values = new Dictionary<string, object>();
                    if (File.Exists(FilePath))
                    {
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            string[] parts = line.Split('\t');
                            if (parts.Length != 3)
                            {
                                continue;
                            }
                            string key = Unescape(parts[1]);
                            if (parts[0] == "i")
                            {
                                s_values[key] = int.Parse(parts[2], CultureInfo.InvariantCulture);
                            }
                            else if (parts[0] == "f")
                            {
                                s_values[key] = float.Parse(parts[2], CultureInfo.InvariantCulture);
                            }
                            else
                            {
                                s_values[key] = Unescape(parts[2]);
                            }
                        }
                    }
                }
                return s_values;
            }
        }

        private static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

        private static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    char c = s[++i];
                    sb.Append(c == 't' ? '\t' : (c == 'n' ? '\n' : (c == 'r' ? '\r' : c)));
                }
                else
                {
                    sb.Append(s[i]);
                }
            }
            return sb.ToString();
        }

        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void SetFloat(string key, float value) { Values[key] = value; }
        public static void SetString(string key, string value) { Values[key] = value; }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { object v; return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { object v; return Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
        public static string GetString(string key) { object v; return Values.TryGetValue(key, out v) && v is string ? (string)v : ""; }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.Remove(key); }

        /// <summary>
        /// Only this call writes the file; Unity also writes preferences by itself when the
        /// application quits.
        /// </summary>
        public static void Save()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> kv in Values)
            {
                string type = kv.Value is int ? "i" : (kv.Value is float ? "f" : "s");
                string value = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(type == "s" ? Escape(value) : value).Append('\n');
            }
            Directory.CreateDirectory(EngineHost.PersistentPath);
            File.WriteAllText(FilePath, sb.ToString());
        }
    }

    public enum ThreadPriority
    {
        Normal = 2,
    }

    // A form to post; with no network here, nothing is sent.
    public sealed class WWWForm
    {
        public void AddField(string fieldName, string value) { }
        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType) { }
    }

    // Reads file: URLs at once; other addresses answer with an error, as with no network.
    public sealed class WWW : IDisposable
    {
        private readonly string m_url;
        private byte[] m_bytes = new byte[0];
        private string m_error;
        private AssetBundle m_assetBundle;

        public ThreadPriority threadPriority = ThreadPriority.Normal;
        public Dictionary<string, string> responseHeaders = new Dictionary<string, string>();

        public WWW(string url)
        {
            m_url = url;
            if (url.StartsWith("file:", StringComparison.OrdinalIgnoreCase))
            {
                // The path of the URL: a query ("?...") after it is not part of the file's name.
                string path = url.Substring(5).Split('?', '#')[0];
                while (path.StartsWith("//"))
                {
                    path = path.Substring(1);
                }
                path = Uri.UnescapeDataString(path);
                if (File.Exists(path))
                {
                    m_bytes = File.ReadAllBytes(path);
                    m_assetBundle = new AssetBundle();
                }
                else
                {
                    m_error = "Couldn't open file " + path;
                }
            }
            else
            {
                m_error = "Cannot connect to destination host";
            }
        }

        /// <summary>
        /// The post data and the form are dropped, so these act as a plain request to url, unlike
        /// Unity, which sends a POST.
        /// </summary>
        public WWW(string url, byte[] postData) : this(url) { }
        public WWW(string url, WWWForm form) : this(url) { }

        /// <summary>
        /// The version and the crc are ignored and nothing is cached, so each call reads afresh,
        /// unlike Unity's cache.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version, uint crc) { return new WWW(url); }

        public string url { get { return m_url; } }
        public bool isDone { get { return true; } }
        public float progress { get { return 1f; } }
        public string error { get { return m_error; } }
        public byte[] bytes { get { return m_bytes; } }
        public string text { get { return Encoding.UTF8.GetString(m_bytes).TrimStart('\uFEFF'); } }
        // A file read stands for an asset bundle with nothing in it: the game's loaders take their
        // Resources path here (ZpUtility.IsAssetBundle).
        public AssetBundle assetBundle { get { return m_assetBundle; } }

        // Images are not decoded: a blank placeholder texture.
        public Texture2D texture { get { return new Texture2D(2, 2); } }

        // Images are not decoded: the texture stays as it is.
        public void LoadImageIntoTexture(Texture2D tex) { }

        public void Dispose() { }
    }

    public static class Caching
    {
        public static bool ready { get { return true; } }
        public static long maximumAvailableDiskSpace = 4L * 1024 * 1024 * 1024;

        /// <summary>
        /// No cache exists: nothing counts as cached, and CleanCache reports success without
        /// deleting anything.
        /// </summary>
        public static bool IsVersionCached(string url, int version) { return false; }
        public static bool MarkAsUsed(string url, int version) { return false; }
        public static bool CleanCache() { return true; }
    }
}
