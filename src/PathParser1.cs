/*
 * Maps content paths to URLs and URLs to local file paths under Application.persistentDataPath.
 */
using System;
using System.IO;
using System.Json;
using Libs;
using UnityEngine;

public class PathParser1 : Libs.PathParser
{
    private static bool isHttp(string path)
    {
        return path.StartsWith("http://") || path.StartsWith("https://");
    }

    private const string DOWNLOAD = "_Downloads_";

    /// <summary>
    /// http and https paths become a Uri as they are; content paths get the fixed content host
    /// prefixed; anything else gives null.
    /// </summary>
    public Uri parseURL(string path)
    {
        if (isHttp(path))
        {
            return new Uri(path);
        }
        else if (FnCmsCommon.isCONTENTS(path))
        {
            return new Uri("https://www.content-host.example" + path);
        }

        return null;
    }

    public string toFilePath(Uri url, bool toDownload = false)
    {
        if (FnCmsCommon.url2path(url) == null)
        {
            return null;
        }

        int pos = url.LocalPath.LastIndexOf('/');
        if (pos == -1)
        {
            return null;
        }

        string dir = url.LocalPath.Substring(0, pos);

        // For downloads, /CONTENTS/ becomes /_Downloads_/ and a nested /image_resized/ folder is
        // merged into its child. For example, /CONTENTS/a/image_resized/300/b.png gives directory
        // /_Downloads_/a/image_resized_300 and file b.png.
        if (toDownload)
        {
            dir = dir.Replace("/CONTENTS/", "/" + DOWNLOAD + "/").Replace("/image_resized/", "/image_resized_");
        }

        string filename = url.LocalPath.Substring(pos + 1, url.LocalPath.Length - pos - 1);

        return Path.Combine("file:///" + Application.persistentDataPath + dir, filename);
    }
}
