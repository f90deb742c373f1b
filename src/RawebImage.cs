/*
 * Shows an image fetched by URL in a RawImage and caches it as a local file. SetSprite maps the
 * URL to a file path and starts a coroutine: a non-empty cached file is loaded directly, otherwise
 * the URL is first downloaded to that file and then loaded. The image stays transparent, and the
 * optional loading object stays visible, until loading ends. The coroutine field tracks whichever
 * coroutine is current, so a new request or OnDestroy can stop it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using System.Collections;

public class RawebImage : SizingRawImage
{
    GameObject loadingObj;
    Coroutine coroutine;
    string path;

    public bool Loaded;

    protected override void OnDestroy()
    {
        if (coroutine != null)
        {
            Scenegleton<CoroutineManager>.Instance.StopCoroutine(coroutine);
            coroutine = null;
        }
        base.OnDestroy();
    }

    public void SetSprite(string path, GameObject loadingObj = null)
    {
        // The path is stored with a fixed host prefix stripped, so a repeat request for the same
        // image is skipped while it is loaded or loading.
        if (path.Replace("https://www.wordstudy.example", "").Equals(this.path))
            return;

        if (coroutine != null) Scenegleton<CoroutineManager>.Instance.StopCoroutine(coroutine);
        this.path = path.Replace("https://www.wordstudy.example", "");
        this.loadingObj = loadingObj;
        PathParser1 parser = new PathParser1();
        Uri uri = parser.parseURL(path);
        string fp = parser.toFilePath(uri, true);
        coroutine = Scenegleton<CoroutineManager>.Instance.StartCoroutine(SetSprite(uri, fp));
    }
    void Loading(bool ing = true)
    {
        if (loadingObj != null) loadingObj.SetActive(ing);
        // Loaded turns true when loading ends, whether it succeeded or failed.
        if (!ing) Loaded = true;
    }
    IEnumerator SetSprite(System.Uri url, string filePath)
    {
        if (string.IsNullOrEmpty(filePath))
            yield break;

        Loading();
        color = new Color(1, 1, 1, 0);

        string trueFilePath = filePath.Replace("file:///", "");
        bool hasLocalFile = false;
        if (System.IO.File.Exists(trueFilePath))
        {
            System.IO.FileInfo info = new System.IO.FileInfo(trueFilePath);
            if (info.Length > 0)
            {
                hasLocalFile = true;
            }
        }
        if (hasLocalFile)
        {
            coroutine = Scenegleton<CoroutineManager>.Instance.StartCoroutine(SetLocal(filePath));
            yield return coroutine;
        }
        else
        {
            using (UnityWebRequest www = UnityWebRequest.Get(url))
            {
                // Streams the response straight into the cache file; removeFileOnAbort drops a
                // partial file if the request is aborted.
                var save = new DownloadHandlerFile(trueFilePath, true);
                save.removeFileOnAbort = true;
                www.downloadHandler = save;
                yield return www.SendWebRequest();
                if (www.result == UnityWebRequest.Result.Success)
                {
                    coroutine = Scenegleton<CoroutineManager>.Instance.StartCoroutine(SetLocal(filePath));
                    yield return coroutine;
                }
                else
                {
                    Debug.Log(www.error);
                    // Deleting the file and clearing path keep a failed download from being
                    // treated as cached, or skipped, on the next SetSprite.
                    if (System.IO.File.Exists(trueFilePath)) System.IO.File.Delete(trueFilePath);
                    path = null;
                    Loading(false);
                    coroutine = null;
                }
            }
        }
    }
    IEnumerator SetLocal(string path)
    {
        using (UnityWebRequest local = UnityWebRequestTexture.GetTexture(path))
        {
            yield return local.SendWebRequest();
            // The indicator is hidden before the result check, so it also hides on failure.
            Loading(false);
            if (local.result != UnityWebRequest.Result.Success)
            {
                Debug.Log(local.error);
                this.path = null;
            }
            else if (!IsDestroyed())
            {
                // Reached only if the component was not destroyed while the request ran;
                // SetNativeSize then applies the forced sizes from SizingRawImage.
                texture = UnityEngine.Networking.DownloadHandlerTexture.GetContent(local);
                base.SetNativeSize();
                color = new Color(1, 1, 1, 1);
            }
        }
        coroutine = null;
    }
}
