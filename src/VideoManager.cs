/*
 * Plays one video through a VideoPlayer while toggling the screen's back button. Prepare must
 * first load a URL; Play starts only for that same URL once it is prepared, showing the video
 * surface and hiding the back button. Reaching the end, or a touch during playback, reverses this:
 * it hides the surface, rewinds to frame 0, shows the back button and calls Util.CleanMemory to
 * unload unused assets and run garbage collection.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Video;

public class VideoManager : Scenegleton<VideoManager>
{
    public VideoPlayer VideoPlayer;
    public AudioSource VideoAudio;
    public GameObject VideoTexture;

    void Awake()
    {
        VideoPlayer.loopPointReached += EndReached;
    }

    void Start()
    {
    }

    void EndReached(UnityEngine.Video.VideoPlayer player)
    {
        VideoTexture.SetActive(false);
        player.frame = 0;
        Screenton<ScreenLearn>.Instance.BackButton.SetActive(true);
        Util.CleanMemory();
    }

    public void Prepare(string url)
    {
        VideoPlayer.url = url;

        VideoPlayer.Prepare();
    }
    
    public bool Play(string url)
    {
        if (VideoPlayer.url == url && VideoPlayer.isPrepared && !VideoPlayer.isPlaying)
        {
            VideoTexture.SetActive(true);
            VideoPlayer.Play();
            Screenton<ScreenLearn>.Instance.BackButton.SetActive(false);
            return true;
        }
        return false;
    }

    public void OnTouch()
    {
        if (VideoPlayer.isPlaying)
        {
            VideoPlayer.Pause();
            Screenton<ScreenLearn>.Instance.BackButton.SetActive(true);
            VideoPlayer.frame = 0;
            VideoTexture.SetActive(false);
            Util.CleanMemory();
        }
    }
}
