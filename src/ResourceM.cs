/*
 * Caches WWW downloads by file name without extension, so any URL with the same file name returns
 * the first request, whether or not it has finished.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class ResourceM
{
    static Dictionary<string, WWW> wwws = new Dictionary<string, WWW>();

    public static WWW Download(string url)
    {
        string name = Path.GetFileNameWithoutExtension(url);
        if (wwws.ContainsKey(name))
            return wwws[name];

        WWW www = new WWW(url);
        wwws[name] = www;
        return www;
    }
}
