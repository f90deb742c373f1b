/*
 * Loads the app's sound clips and sprites and serves images, audio and video on request. The three
 * asynchronous paths share one pattern. Paths under CONTENTS are split by PathParsing into a
 * remote Uri and a local file path. A file already on disk is used directly; otherwise it is
 * downloaded to that path and then read back. Other paths are loaded from bundled resources.
 * Results always arrive through a callback, because the download paths run as coroutines on this
 * component.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class ResManager : AppSingleton<ResManager>
{
    /// <summary>
    /// Title passed to the native progress display while GetVideo downloads.
    /// </summary>
    private const string DOWNLOAD_TITLE = "Downloading.... Please wait...";

    static readonly string TAG = AppConfig.APPNAME + ".ResManager";

    public const int SOUND_CLICK = 1;
    public const int SOUND_SLIDING = 2;
    public const int SOUND_BOOK = 3;
    /// <summary>
    /// One AudioSource is shared by every effect, so starting a new sound replaces the clip of the
    /// one playing.
    /// </summary>
    private AudioSource SndPool;
    /// <summary>
    /// Maps the SOUND_ constants to clips filled in loadSounds; ids not added there are not keys.
    /// </summary>
    private Dictionary<int, AudioClip> SndBuff = new Dictionary<int, AudioClip>();
    // Loaded System image 
    public Sprite systemWhite;

    protected override void Init()
    {
        // Sounds load before SetVolume and SetMute, because both silently do nothing while SndPool
        // is still null.
        loadSounds();
        loadSprites();

        SetVolume(Setting.Instance.Volume);
        SetMute(!Setting.Instance.SoundEffect);
    }

    public void SetVolume(float volume)
    {
        if (SndPool != null)
        {
            SndPool.volume = volume;
        }
    }

    public void SetMute(bool mute)
    {
        if (SndPool != null)
        {
            SndPool.mute = mute;
        }
    }

    private void loadSounds()
    {
        // Reuses an AudioSource already on this GameObject and adds one only when none exists.
        SndPool = GetComponent<AudioSource>();
         if (SndPool == null)
         {
            SndPool = gameObject.AddComponent<AudioSource>();
         }
        SndPool.volume = Setting.Instance.Volume;
        
        SndBuff[SOUND_CLICK] = Resources.Load<AudioClip>("raw/click");
        SndBuff[SOUND_BOOK] = Resources.Load<AudioClip>("raw/book");
        SndBuff[SOUND_SLIDING] = Resources.Load<AudioClip>("raw/sliding");
    }

    public void PlaySound(int num)
    {
        // An id missing from SndBuff throws KeyNotFoundException here.
        SndPool.clip = SndBuff[num];
        SndPool.Play();
    }

    public void stopSound(int streamid)
    {
        // Stops only when the current clip is the one for streamid, so stopping click while book
        // plays leaves book playing.
        if (SndPool.clip==SndBuff[streamid])
        {
            SndPool.Stop();
        }
    }

    private void loadSprites()
    {
        systemWhite = Resources.Load<Sprite>("r/system_white");
    }

    public void getJSpriteFromDynamic(String path, bool downloadAsync, String downloadPageName, DateTime playStartTime, bool permanent, Action<Sprite> callObject)
    {
        Log.i("path", "getJSpriteFromDynamic(" + path + ")");
        // Null or empty paths answer null at once instead of reaching the lookups below.
        if (path == null || path.Length == 0)
        {
            callObject(null);
            return;
        }
        // Both "/CONTENTS..." and "CONTENTS..." go through download-or-cache; the texture is
        // wrapped in a full-size sprite with a centred pivot.
        if (path.StartsWith("/CONTENTS") || path.StartsWith("CONTENTS"))
        {
            StartCoroutine(GetTexture(path, (texture) =>
            {
                if (texture == null)
                {
                    callObject(null);
                    return;
                }
                callObject(Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f)));
            }));
            return;
        }

        // Strips the extension, then anything up to '=': "res=img/cat.png" becomes "res=img/cat",
        // then "img/cat", which SpriteManager loads.
        int p = path.LastIndexOf('.');
        if (p != -1)
        {
            path = path.Substring(0, p);
        }
        p = path.IndexOf('=');
        if (p != -1)
        {
            path = path.Substring(p + 1);
        }
        callObject(SpriteManager.Instance.LoadSprite(path));
    }

    /// <summary>
    /// Coroutine; a callback from it arrives on a later frame, after getJSpriteFromDynamic has
    /// returned.
    /// </summary>
    private IEnumerator GetTexture(string path, Action<Texture2D> callback)
    {
        var paths = PathParsing(path);
        if (System.IO.File.Exists(paths.Value.Replace("file:///",""))) 
        {
            using (UnityWebRequest www = UnityWebRequestTexture.GetTexture(paths.Value))
            {
                yield return www.SendWebRequest();

                if (www.isHttpError || www.isNetworkError)
                {
                    Debug.Log(www.error);
                    callback.Invoke(null);
                }
                else
                {
                    callback.Invoke(DownloadHandlerTexture.GetContent(www));
                }
            }
            yield break;
        }

        using (var www = UnityWebRequest.Get(paths.Key))
        {
            // Streams the download straight to the cache path, and removeFileOnAbort drops the
            // partial file if the request is aborted.
            var tempStorage = new DownloadHandlerFile(paths.Value.Replace("file:///", ""));
            tempStorage.removeFileOnAbort = true;
            www.downloadHandler = tempStorage;

            yield return www.SendWebRequest();

            if (www.isHttpError || www.isNetworkError)
            {
                Debug.Log(www.error);
                // After an HTTP or network error, any file left at the cache path is deleted so a
                // later call won't take it for a finished download.
                if (System.IO.File.Exists(paths.Value.Replace("file:///", "")))
                {
                    System.IO.File.Delete(paths.Value.Replace("file:///", ""));
                }
                callback.Invoke(null);
            } 
            else 
            {
                // The texture is decoded by a second request that reads the file just saved, not
                // from the download buffer.
                using (var recall = UnityWebRequestTexture.GetTexture(paths.Value))
                {
                    yield return recall.SendWebRequest();

                    if (recall.isHttpError || recall.isNetworkError)
                    {
                    }
                    else
                    {
                        callback.Invoke(DownloadHandlerTexture.GetContent(recall));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Key is the Uri produced by parseURL, used for downloads; Value is the local path from
    /// toFilePath, used for caching and loading.
    /// </summary>
    public KeyValuePair<Uri, string> PathParsing(string path)
    {
        PathParser1 parser = new PathParser1();
        Uri parsedURL = parser.parseURL(path);
        return new KeyValuePair<Uri, string>(parsedURL, parser.toFilePath(parsedURL, false));
    }

    /// <summary>
    /// Same cache-then-download flow as GetTexture, decoding the file as an MPEG AudioClip and
    /// checking request.result rather than the error flags.
    /// </summary>
    private IEnumerator GetMedia(string path, Action<AudioClip> callback)
    {
        var paths = PathParsing(path);
        Debug.Log(paths.Key);
        Debug.Log(paths.Value);
        if (System.IO.File.Exists(paths.Value.Replace("file:///", "")))
        {
            using (UnityWebRequest www = UnityWebRequestMultimedia.GetAudioClip(paths.Value, AudioType.MPEG))
            {
                yield return www.SendWebRequest();

                if (www.result != UnityWebRequest.Result.Success)
                {
                    Debug.Log(www.error);
                    callback.Invoke(null);
                }
                else
                {
                    callback.Invoke(DownloadHandlerAudioClip.GetContent(www));
                }
            }
            yield break;
        }

        using (var www = UnityWebRequest.Get(paths.Key))
        {
            var tempStorage = new DownloadHandlerFile(paths.Value.Replace("file:///", ""));
            tempStorage.removeFileOnAbort = true;

            www.downloadHandler = tempStorage;

            yield return www.SendWebRequest();

            if (www.result != UnityWebRequest.Result.Success)
            {
                Debug.Log(www.error);
                if (System.IO.File.Exists(paths.Value.Replace("file:///", "")))
                {
                    System.IO.File.Delete(paths.Value.Replace("file:///", ""));
                }
                callback.Invoke(null);
            }
            else
            {
                using (var recall = UnityWebRequestMultimedia.GetAudioClip(paths.Value, AudioType.MPEG))
                {
                    yield return recall.SendWebRequest();

                    if (recall.result != UnityWebRequest.Result.Success)
                    {
                        callback.Invoke(null);
                    }
                    else
                    {
                        callback.Invoke(DownloadHandlerAudioClip.GetContent(recall));
                    }
                }
            }
        }
    }

    public void getMediaPlayerFromDynamic(string path, bool downloadAsync, string downloadPageName, DateTime playStartTime, Action<AudioClip> callObject)
    {
        Log.d("path", "getMediaPlayerFromDynamic(path=" + path + ")");
        if (path == null)
        {
            callObject(null);
            return;
        }

        // Only the leading-slash "/CONTENTS" form is downloaded here; "CONTENTS" without the slash
        // falls through to Resources.
        if (path.StartsWith("/CONTENTS"))
        {
            StartCoroutine(GetMedia(path, callObject));
            return;
        }

        int p = path.LastIndexOf('.');
        if (p != -1)
        {
            path = path.Substring(0, p);
        }
        // Without '=', p is -1 and Substring(0) keeps the whole path, so "sfx/bell.mp3" loads
        // "sfx/bell".
        p = path.IndexOf('=');
        path = path.Substring(p + 1);
        callObject(Resources.Load<AudioClip>(path));
    }

    public void getVideo(string path, Action<string> callObject)
    {
        if (path.StartsWith("/CONTENTS"))
        {
            StartCoroutine(GetVideo(path, callObject));
            return;
        }
        // Paths outside CONTENTS are handed back as their local file path with no download or
        // existence check.
        callObject(PathParsing(path).Value);
    }

    /// <summary>
    /// Yields the local file path rather than loaded data, so the caller's player can open the file
    /// itself.
    /// </summary>
    private IEnumerator GetVideo(string path, Action<string> callback)
    {
        var paths = PathParsing(path);
        if (System.IO.File.Exists(paths.Value.Replace("file:///", "")))
        {
            callback.Invoke(paths.Value);
            yield break;
        }

        using (var www = UnityWebRequest.Get(paths.Key))
        {
            var tempStorage = new DownloadHandlerFile(paths.Value.Replace("file:///", ""));
            tempStorage.removeFileOnAbort = true;

            www.downloadHandler = tempStorage;
            // The request is not awaited; the loop polls isDone each frame so progress can be
            // reported as it downloads.
            www.SendWebRequest();
            float progress = 0;
            while (!www.isDone)
            {
                Scenegleton<NativePlugin>.Instance.Progress(DOWNLOAD_TITLE, progress=www.downloadProgress);
                yield return null;
            }

            // progress holds the last polled value; if that was below 1, a final 1 is sent so the
            // progress display reaches completion.
            if (progress < 1)
            {
                Scenegleton<NativePlugin>.Instance.Progress(DOWNLOAD_TITLE, 1f);
            }

            if (www.isHttpError || www.isNetworkError)
            {
                Debug.Log(www.error);
                if (System.IO.File.Exists(paths.Value.Replace("file:///", "")))
                {
                    System.IO.File.Delete(paths.Value.Replace("file:///", ""));
                }
                callback.Invoke(null);
            }
            else
            {
                callback.Invoke(paths.Value);
            }
        }
    }
}
