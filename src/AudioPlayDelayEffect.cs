/*
 * Waits a set number of milliseconds after the effect's start time, then starts either an
 * AudioSource or a named video through VideoManager, and ends itself once that playback stops.
 * onRunning is called repeatedly while the effect runs. The playing flag splits those calls into a
 * waiting phase and a watching phase. Mute and volume are read from Setting at the moment playback
 * starts.
 */
using System;
using UnityEngine;

public class AudioPlayDelayEffect : JEffect
{
    public const string TAG = "AudioPlayDelayEffect";

    private object mplayer;
    private string movieVar;
    private string movieName;
    private double delay;
    private bool isVideo;

    bool playing;

    public AudioPlayDelayEffect Init(string name, object mplayer, double delay)
    {
        return this.Init(name, mplayer, delay, false, null, null);
    }

    public AudioPlayDelayEffect Init(string name, object mplayer, double delay, bool isVideo, string movieVar, string movieName)
    {
        this.Init(name);
        this.mplayer = mplayer;
        this.movieVar = movieVar;
        this.movieName = movieName;
        // Negative delays are taken as positive, so -500 waits 500 ms, the same as 500.
        this.delay = Math.Abs(delay);
        this.isVideo = isVideo;
        return this;
    }

    /// <summary>
    /// A string player stands for a video, so its state is read from the shared VideoManager player
    /// rather than from mplayer itself.
    /// </summary>
    private bool isPlaying()
    {
        if (mplayer == null)
            return false;
        if (mplayer is AudioSource)
            return (mplayer as AudioSource).isPlaying;
        if (mplayer is string)
            return Scenegleton<VideoManager>.Instance.VideoPlayer.isPlaying;
        return false;
    }

    protected override bool onRunning()
    {
        try
        {
            if (mplayer == null)
            {
                this.stop(null);
                return false;
            }

            DateTime now = DateTime.Now;
            // With startTime 10:00:00.000 and delay 1500, the first call after 10:00:01.500 starts
            // playback; earlier calls fall through and return true, keeping the effect alive.
            if (!playing && now > startTime.AddMilliseconds(delay))
            {
                if (isVideo)
                {
                    // If Play returns false, playing stays false and the next call tries again.
                    if (mplayer is string)
                        playing = Scenegleton<VideoManager>.Instance.Play(mplayer as string);
                }
                else if (mplayer is AudioSource)
                {
                    playing = true;
                    AudioSource m = mplayer as AudioSource;
                    Log.d(TAG, "call mplayer.start() at " + this.getName());
                    // Voice clips are muted when voice is off. Effect clips are muted when sound
                    // effects are off, except names containing "correct", which stay audible.
                    if ((getName().StartsWith("sys_audios/voice_") && Setting.Instance.Voice == false) ||
                        (getName().StartsWith("sys_audios/effect_") && getName().Contains("correct") == false && Setting.Instance.SoundEffect == false))
                        m.mute = true;
                    m.volume = Setting.Instance.Volume;
                    // Enabling is the only step taken for a disabled source; Play is called only
                    // for an enabled source that is not already playing.
                    if (m.enabled == false)
                    {
                        m.enabled = true;
                    }
                    else if (!m.isPlaying)
                    {
                        m.Play();
                    }
                }

                return true;
            }
            // Once started, the effect stops itself on the first call that finds the player idle.
            if (playing && !isPlaying())
            {
                this.stop(null);
                return false;
            }
        }
        catch (System.InvalidOperationException e)
        {
            // An InvalidOperationException from the player is logged and ends the effect instead
            // of propagating.
            try
            {
                if (e != null) print(e.StackTrace);
                Log.e(TAG, e != null ? e.Message : "e is null.");
            }
            catch (System.NullReferenceException)
            {
            }
            this.stop(null);
            return false;
        }
        return true;
    }


    protected override void onStart()
    {
    }

    protected override bool onStop()
    {
        return false;
    }
}
