/*
 * Plays the audio of a sound tag and can queue the next page when playback ends. Init picks one of
 * the tag's URLs, reuses or adds an AudioSource that it leaves disabled, and asks ResManager for
 * the clip, timed at page start plus the tag's start delay. When the clip arrives, an
 * AudioPlayDelayEffect starts at once, or, if the sound is paired with an image, after that image
 * has loaded. When that effect stops, a TimerEffect starts, and when the timer stops, the next
 * page is queued on TagPlayer. TagPlayer reads isPlaying to spare playing sounds when a page is
 * replaced.
 */
using UnityEngine;
using System;
using System.Collections;


internal class TagSoundObject : TagObject, JEffectListener
{
    public const string TAG = "TagSoundObj";
    private TagSound tagSound;
    private bool effected = false;
    private string pageName;
    AudioSource mplayer;
    public override Tag getTag()
    {
        return tagSound;
    }

    public override void release()
    {
        lock (lockObject)
        {
            Log.d(TAG, "release() at " + tagSound.getUrls());
            base.release();
            tagSound = null;
            pageName = null;

            // Nulling mplayer here also makes the callback in Init ignore a clip that arrives
            // after release.
            if (mplayer != null) { mplayer.Stop(); mplayer = null; }
        }
    }

    public TagSoundObject Init(TagSound tagSound, string pageName, System.DateTime pageStartTime)
    {
        this.tagSound = tagSound;
        this.pageName = pageName;
        // This is for debugging.
        this.setVirtualLocation(TagPlayer.getInstance().getNextLocation());

        // Get Media Player.
        string url = this.tagSound.getUrlRandom();
        if (url != null)
            url = url.Trim();
        // A case-insensitive ".mp4" check; a null URL counts as not video.
        bool isVideo = (url != null && url.ToLower().EndsWith(".mp4")) ? true : false;
        Log.d(TAG, "randomUrl=" + url);

        mplayer = GetComponent<AudioSource>();
        if (mplayer == null) {
            mplayer = this.gameObject.AddComponent<AudioSource>();
        }
        // Left disabled, so isPlaying reports false for as long as it stays disabled.
        mplayer.enabled = false;
        
        Scenegleton<ResManager>.Instance.getMediaPlayerFromDynamic(url, true, pageName, pageStartTime.AddMilliseconds(tagSound.getDelayStart()), delegate (AudioClip result) {
            if (mplayer == null) return;
            // Marks this sound as loaded and defers playback to WaitPairImage.
            if (tagSound.PairImage != null)
            {
                tagSound.Loaded = true;
                this.StartCoroutine(WaitPairImage(tagSound.PairImage, result, url, isVideo));
            }
            else
            {
                // A null clip starts no effect, so nothing plays and the stop-next-page chain
                // never begins.
                if (result != null)
                {
                    mplayer.clip = result;
                    Singleton<EffectManager>.Instance.AddEffect<AudioPlayDelayEffect>(gameObject).Init(url, mplayer, tagSound.getDelayStart(), isVideo, "MOVIE", Singleton<MovieNameStorage>.Instance.getMovieName()).withListener(this);
                }
            }
        });
        return this;
    }

    /// <summary>
    /// WaitUntil checks every frame with no time limit, so if the paired image never loads, the
    /// sound never plays.
    /// </summary>
    IEnumerator WaitPairImage(TagImage pairImage, AudioClip result, string url, bool isVideo)
    {
        yield return new WaitUntil(delegate () { return pairImage.Loaded; });
        if (result != null)
        {
            mplayer.clip = result;
            Singleton<EffectManager>.Instance.AddEffect<AudioPlayDelayEffect>(gameObject).Init(url, mplayer, tagSound.getDelayStart(), isVideo, "MOVIE", Singleton<MovieNameStorage>.Instance.getMovieName()).withListener(this);
        }
    }

    public TagSound getTagSound()
    {
        return tagSound;
    }

    public override string ToString()
    {
        if (tagSound == null) return null;
        return tagSound.ToString();
    }

    /// <summary>
    /// End handling runs in two stages. When the playback effect ends, the delay timer starts; when
    /// the timer ends, the stop-next-page target is queued as a forward move, which
    /// moveToNextPageIfExists then performs. Returns false in every case.
    /// </summary>
    public bool onEffectStop(JEffect effect, string command)
    {
        lock (lockObject)
        {
            Log.d(TAG, "effect_stoped (effect=" + effect + " , command=" + command + ")");
            if (effect is AudioPlayDelayEffect)
            {
                //play sound end
                processStopNextPage();
            } else if(effect is TimerEffect)
            {
                if (tagSound != null && tagSound.getStopNextPage() != null)
                {
                    TagPlayer.getInstance().setNextPageInfo(new NextPageInfo(tagSound.getStopNextPage().getPageid(), true));
                }
            }
            return false;
        }
    }

    public void processStopNextPage()
    {
        lock (lockObject)
        {
            Log.d(TAG, "processStopNextPage()");
            if (tagSound != null && tagSound.getStopNextPage() != null)
            {
                Singleton<EffectManager>.Instance.AddEffect<TimerEffect>(gameObject).Init(tagSound.getStopNextPage().getDelay()).withListener(this);
            }
        }
    }

    public override void loadResources()
    {
        lock (lockObject)
        {
        }
    }

    public override string pickID()
    {
        if (tagSound == null) return null;
        return tagSound.getID();
    }
    public override int pickLayer()
    {
        if (tagSound.getLayer() == null) return 0;
        else return (int)tagSound.getLayer().getLayerNum();
    }

    /// <summary>
    /// Also false when the source is disabled or when the playing query throws
    /// InvalidOperationException.
    /// </summary>
    public bool isPlaying()
    {
        try
        {
            return (mplayer != null && mplayer.enabled && mplayer.isPlaying);
        }
        catch (InvalidOperationException)
        {
            // if the delivery-system is not authorized or not preloaded
            // it may get an invalid operation exception, so we return as if not playing
            return false;
        }
    }
    /// <summary>
    /// Only a playing source is stopped; InvalidOperationException is swallowed here, as in
    /// isPlaying.
    /// </summary>
    public override void stopPlayer()
    {
        if (mplayer != null)
        {
            try
            {
                if (mplayer.isPlaying)
                    mplayer.Stop();
            }
            catch(InvalidOperationException)
            {
                // if the delivery-system is not authorized or not preloaded
                // it may get an invalid operation exception, the it should be ignored
            }
        }
    }

    /// <summary>
    /// The same guards as stopPlayer, but pausing instead of stopping.
    /// </summary>
    public override void pausePlayer()
    {
        if (mplayer != null)
        {
            try {
                if (mplayer.isPlaying)
                    mplayer.Pause();
            }
            catch (InvalidOperationException)
            {
                
            }
        }
    }
}
