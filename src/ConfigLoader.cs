using UnityEngine;
using System.IO;

/// <summary>
/// Reads a data file shipped beside the game (the StreamingAssets folder); null when it is missing.
/// </summary>
public static class ConfigLoader
{
    public static string LoadTextAssert(string strName, bool bStreaming)
    {
        string strPath = Path.Combine(Application.streamingAssetsPath, strName);
        if (!File.Exists(strPath))
        {
            return null;
        }
        return File.ReadAllText(strPath);
    }
}
