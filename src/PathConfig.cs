using UnityEngine;

public enum ConfigType
{
    urlDir = 0
}

public static class PathConfig
{
    /// <summary>
    /// The folder, ending in '/', under Application.dataPath.
    /// </summary>
    public static string getDirPath(ConfigType type)
    {
        return Application.dataPath + "/Config/";
    }
}
