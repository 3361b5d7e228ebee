using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;

/// <summary>
/// Config files as XML in the config folder, DES-encrypted unless asked otherwise.
/// </summary>
public static class FileUtil
{
    private const string CONFIG_KEY = "cfg_k_ey";
    private static Dictionary<string, Action<string>> updateListeners = new Dictionary<string, Action<string>>();

    /// <summary>
    /// DES with the 8-character key as key and IV, as Base64.
    /// </summary>
    public static string EncryptStr(string str, string key)
    {
        return Convert.ToBase64String(Transform(Encoding.UTF8.GetBytes(str), key, true));
    }

    public static string DecryptStr(string str, string key)
    {
        return Encoding.UTF8.GetString(Transform(Convert.FromBase64String(str), key, false));
    }

    private static byte[] Transform(byte[] data, string key, bool encrypt)
    {
        using (DES des = DES.Create())
        {
            byte[] keyBytes = Encoding.UTF8.GetBytes(key);
            ICryptoTransform transform = encrypt ? des.CreateEncryptor(keyBytes, keyBytes) : des.CreateDecryptor(keyBytes, keyBytes);
            return transform.TransformFinalBlock(data, 0, data.Length);
        }
    }

    private static string ConfigPath(string name)
    {
        return PathConfig.getDirPath(ConfigType.urlDir) + name + ".xml";
    }

    /// <summary>
    /// Writes the config, then calls the onUpdated that its loader registered.
    /// </summary>
    public static void writeConfigToFile<T>(string name, T value, bool encrypted = true)
    {
        MemoryStream stream = new MemoryStream();
        using (StreamWriter writer = new StreamWriter(stream, new UTF8Encoding(false)))
        {
            new XmlSerializer(typeof(T)).Serialize(writer, value);
        }
        string text = Encoding.UTF8.GetString(stream.ToArray());
        Directory.CreateDirectory(PathConfig.getDirPath(ConfigType.urlDir));
        File.WriteAllText(ConfigPath(name), encrypted ? EncryptStr(text, CONFIG_KEY) : text);

        Action<string> onUpdated;
        if (updateListeners.TryGetValue(name, out onUpdated) && onUpdated != null)
        {
            onUpdated(name);
        }
    }

    /// <summary>
    /// Reads the config into value; a missing file leaves value as it was. onUpdated is called
    /// when the config is written again.
    /// </summary>
    public static void loadConfig<T>(string name, ref T value, Action<string> onUpdated, bool encrypted = true)
    {
        updateListeners[name] = onUpdated;
        string path = ConfigPath(name);
        if (!File.Exists(path))
        {
            return;
        }
        string text = File.ReadAllText(path);
        if (encrypted)
        {
            text = DecryptStr(text, CONFIG_KEY);
        }
        value = (T)new XmlSerializer(typeof(T)).Deserialize(new StringReader(text));
    }
}
