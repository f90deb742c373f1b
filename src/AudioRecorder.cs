/*
 * Drives a listen, optional shadow, record and play practice flow for one question clip, using UI
 * images as buttons whose sprite frames show their state. Init wires each button's click to a
 * start/stop pair chosen by the single shared mode. Every start/stop method switches mode under
 * lockObject, and then refreshButtons repaints all buttons from mode plus the listened, shadowed,
 * recorded, played and canSave flags. Those flags are only ever set to true, so each step stays
 * unlocked once reached: listening enables shadowing or recording, recording enables playback and
 * save, and playback enables the final button. Coroutines return mode to NONE when the question
 * clip finishes or the playback timer runs out.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class AudioRecorder : MonoBehaviour
{
    private TagImageObject btnRecordListen;
    private TagImageObject btnRecordShadowing;
    private TagImageObject btnRecordStart;
    private TagImageObject btnRecordPlay;
    private TagImageObject btnRecordSave;
    private TagImageObject btnRecordFinal;

    private string saveFileName;
    private string saveAllFileName;

    public AudioSource MplayerListen;
    public AudioSource MplayerRecord;

    /// <summary>
    /// Guards mode and flag transitions; C# lock is reentrant, so the start methods that lock again
    /// inside their Internal variants do not deadlock.
    /// </summary>
    private object lockObject = new object();
    /// <summary>
    /// Holds Time.time when recording starts; stopRecord then turns it into the recording length in
    /// seconds, which the playback timer waits for.
    /// </summary>
    private float recordTime = 0.0f;
    /// <summary>
    /// Handle of the playback-timer coroutine, so stopPlay can cancel it before it resets mode on
    /// its own.
    /// </summary>
    private Coroutine playTimer;

    public const string FILE_NAME_HEADER = "_last_recording";

    /// <summary>
    /// Name of the last finished recording clip; null until stopRecord ends a capture, and
    /// startPlayInternal treats null as nothing to play.
    /// </summary>
    private string lastFileName = null;

    /// <summary>
    /// Effect that cycles an Image's sprite through frames start_frame..end_frame by advancing a
    /// fractional counter by frame_adding on each run, animating a button while its action is in
    /// progress.
    /// </summary>
    private class FrameLoopEffect2 : JEffect
    {
        private int start_frame, end_frame;
        private float current_frame;
        private float frame_adding;
        private UnityEngine.UI.Image image;

        public FrameLoopEffect2 Init(string name, int start_frame, int end_frame, float frame_adding)
        {
            Init(name);

            image = GetComponent<UnityEngine.UI.Image>();
            this.start_frame = start_frame;
            this.end_frame = end_frame;
            this.current_frame = start_frame;
            // The absolute value keeps the counter moving forward, so the wrap test in onRunning
            // is always reached.
            this.frame_adding = System.Math.Abs(frame_adding);

            return this;
        }

        protected override bool onRunning()
        {
            float lastFrame = current_frame;
            current_frame += frame_adding;
            // Wraps once the counter passes the last frame's whole range: with start 1, end 2 and
            // step 0.1 the counter runs 1.0 to 1.9 showing frame 1, about 2.0 to 2.9 showing frame
            // 2, and reaching 3.0 resets it to 1, so each frame lasts about ten runs.
            if (current_frame >= end_frame + 1)
                current_frame = start_frame;
            // Pushes a new sprite only when the integer frame changes, skipping SetFrame on the
            // in-between runs.
            if ((int)lastFrame != (int)current_frame)
                Singleton<SpriteManager>.Instance.SetFrame(image, current_frame, true);
            return true;
        }

        protected override void onStart()
        {
            Singleton<SpriteManager>.Instance.SetFrame(image, start_frame, true);
        }
    }

    /// <summary>
    /// Sprite frame indices shared by setFrame and the effect: ENABLED and DISABLED also toggle the
    /// Button, while the two PROCESSING frames form the animation range and leave the Button
    /// clickable, so the same click can stop the action.
    /// </summary>
    private const int FRAME_ENABLED = 0;
    private const int FRAME_PROCESSING = 1;
    private const int FRAME_PROCESSING2 = 2;
    private const int FRAME_DISABLED = 3;

    /// <summary>
    /// Only one activity runs at a time; every click handler checks this before choosing start or
    /// stop.
    /// </summary>
    private enum Mode { NONE, LISTENING, SHADOWING, RECORDING, PLAYING, SAVING };
    private Mode mode;
    private bool listened = false;
    private bool shadowed = false;
    private bool recorded = false;
    private bool played = false;
    private bool canSave = false;
    private int idx;

    /// <summary>
    /// Returns the object's Button, adding one with no transition if absent so that only the sprite
    /// frames set by setFrame show state; a null object gives null, and that control is simply not
    /// wired.
    /// </summary>
    private UnityEngine.UI.Button AddButton(TagImageObject imageObject)
    {
        if (imageObject == null)
        {
            return null;
        }

        UnityEngine.UI.Button button = imageObject.GetComponent<UnityEngine.UI.Button>();
        if (button == null)
        {
            button = imageObject.gameObject.AddComponent<UnityEngine.UI.Button>();
            button.transition = UnityEngine.UI.Selectable.Transition.None;
        }

        return button;
    }

    private const string EFFECT1 = "effect1";

    /// <summary>
    /// MplayerListen must already be assigned because the question clip is loaded into it here; a
    /// null clip throws ArgumentException before any state is stored. The record handler also
    /// requires listened and the play handler recorded, and at the end the first frames are painted
    /// and a looping listener is started on the question source.
    /// </summary>
    public AudioRecorder Init(TagImageObject btnRecordListen, TagImageObject btnRecordShadowing, TagImageObject btnRecordStart, TagImageObject btnRecordPlay,TagImageObject btnRecordSave,TagImageObject btnRecordFinal, string saveFileName, string saveAllFileName, AudioClip mplayerQuestion)
    {
        if(mplayerQuestion == null)
        {
            throw new System.ArgumentException("mplayerQuestion is null.");
        }

        this.btnRecordListen = btnRecordListen;
        this.btnRecordShadowing = btnRecordShadowing;
        this.btnRecordStart = btnRecordStart;
        this.btnRecordPlay = btnRecordPlay;
        this.btnRecordSave = btnRecordSave;
        this.btnRecordFinal = btnRecordFinal;
        this.saveFileName = saveFileName;
        this.saveAllFileName = saveAllFileName;

        MplayerListen.clip = mplayerQuestion;

        UnityEngine.UI.Button button = AddButton(btnRecordListen);
        if (button != null)
        {
            // The same button starts listening from idle and stops it while listening; clicks in
            // any other mode are ignored.
            button.onClick.AddListener(delegate
            {
                if (mode == Mode.NONE)
                {
                    startListen();
                    refreshButtons();
                }
                else if (mode == Mode.LISTENING)
                {
                    stopListen();
                    refreshButtons();
                }
            });
        }

        button = AddButton(btnRecordShadowing);
        if (button != null)
        {
            button.onClick.AddListener(delegate
            {
                if (mode == Mode.NONE)
                {
                    startShadowing();
                    refreshButtons();
                }
            });
        }

        button = AddButton(btnRecordStart);
        if (button != null)
        {
            button.onClick.AddListener(delegate
            {
                if (listened == true)
                {
                    if (mode == Mode.NONE)
                    {
                        startRecord();
                        refreshButtons();
                    }
                    else if (mode == Mode.RECORDING)
                    {
                        stopRecord();
                        refreshButtons();
                    }
                }
            });
        }

        button = AddButton(btnRecordPlay);
        if (button != null)
        {
            button.onClick.AddListener(delegate
            {
                if (recorded == true)
                {
                    if (mode == Mode.NONE)
                    {
                        startPlay();
                        refreshButtons();
                    }
                    else if (mode == Mode.PLAYING)
                    {
                        stopPlay();
                        refreshButtons();
                    }
                }
            });
        }

        button = AddButton(btnRecordSave);
        if (button != null)
        {
            // Acts only once played is true; from idle it just repaints, and it ends SAVING if
            // that mode is active.
            button.onClick.AddListener(delegate
            {
                if (played == true)
                {
                   if (mode == Mode.NONE)
                   {
                       refreshButtons();
                   }
                   else if (mode == Mode.SAVING)
                   {
                       stopSave();
                       refreshButtons();
                   }
                }
            });
        }

        refreshButtons();
        // Keeps watching the question source, so when the clip ends by itself the listening state
        // is reset without a click.
        StartCoroutine(CompletionListener(MplayerListen, btnRecordListen));
        return this;
    }

    /// <summary>
    /// Waits for the source to start and then stop playing, then clears the button animation, sets
    /// mode to NONE and repaints; with loop set it starts a fresh copy of itself to catch the next
    /// playback. A pause also ends isPlaying, so the pause in stopListen is caught here too.
    /// </summary>
    private IEnumerator CompletionListener(AudioSource audioSource, TagImageObject button, bool loop = true)
    {
        yield return new WaitWhile(() => { return audioSource == null; });
        yield return new WaitUntil(() => { return audioSource.isPlaying; });
        yield return new WaitWhile(() => { return audioSource.isPlaying; });
        JEffect effect = Singleton<EffectManager>.Instance.FindEffect(button.Image.gameObject, EFFECT1);
        if (effect != null)
            effect.stop();
        mode = Mode.NONE;
        refreshButtons();
        if (loop)
        {
            StartCoroutine(CompletionListener(audioSource, button));
        }
    }

    /// <summary>
    /// Playback timer: waits recordTime seconds, the measured recording length, instead of the full
    /// length of the microphone clip, then stops the Play animation and returns mode to NONE. With
    /// recordTime at 0 or below it finishes at once.
    /// </summary>
    private IEnumerator CompletionListener(TagImageObject button)
    {
        if (this.recordTime > 0)
            yield return new WaitForSeconds(recordTime);

        JEffect effect = Singleton<EffectManager>.Instance.FindEffect(button.Image.gameObject, EFFECT1);
        if (effect != null)
            effect.stop();
        mode = Mode.NONE;
        refreshButtons();
    }

    /// <summary>
    /// Repaints every button from mode. When idle, Listen is enabled; Start needs a microphone plus
    /// listened (no shadowing button) or shadowed (with one); Play needs recorded, Save canSave and
    /// Final played. In an active mode the busy button (and Play while saving) gets the processing
    /// frame and the rest are disabled.
    /// </summary>
    public void refreshButtons()
    {
            switch (mode)
            {
                case Mode.NONE:
                    setFrame(btnRecordListen, FRAME_ENABLED);
                    if (btnRecordShadowing == null)
                    {
                        if (listened == true && Microphone.devices.Length > 0)
                            setFrame(btnRecordStart, FRAME_ENABLED);
                        else
                            setFrame(btnRecordStart, FRAME_DISABLED);
                    }
                    else
                    {
                        if (listened)
                            setFrame(btnRecordShadowing, FRAME_ENABLED);
                        else
                            setFrame(btnRecordShadowing, FRAME_DISABLED);

                        if (shadowed == true && Microphone.devices.Length > 0)
                            setFrame(btnRecordStart, FRAME_ENABLED);
                        else
                            setFrame(btnRecordStart, FRAME_DISABLED);
                    }
                    if (recorded == true)
                        setFrame(btnRecordPlay, FRAME_ENABLED);
                    else
                        setFrame(btnRecordPlay, FRAME_DISABLED);

                    if (canSave == true)
                    {
                        setFrame(btnRecordSave, FRAME_ENABLED);
                    }
                    else
                        setFrame(btnRecordSave, FRAME_DISABLED);

                    if (played == true)
                        setFrame(btnRecordFinal, FRAME_ENABLED);
                    else
                        setFrame(btnRecordFinal, FRAME_DISABLED);
                    break;
                case Mode.LISTENING:
                    setFrame(btnRecordListen, FRAME_PROCESSING);
                    setFrame(btnRecordShadowing, FRAME_DISABLED);
                    setFrame(btnRecordStart, FRAME_DISABLED);
                    setFrame(btnRecordPlay, FRAME_DISABLED);
                    setFrame(btnRecordSave, FRAME_DISABLED);
                    setFrame(btnRecordFinal, FRAME_DISABLED);
                    break;
                case Mode.SHADOWING:
                    setFrame(btnRecordListen, FRAME_DISABLED);
                    setFrame(btnRecordShadowing, FRAME_PROCESSING);
                    setFrame(btnRecordStart, FRAME_DISABLED);
                    setFrame(btnRecordPlay, FRAME_DISABLED);
                    setFrame(btnRecordSave, FRAME_DISABLED);
                    setFrame(btnRecordFinal, FRAME_DISABLED);
                    break;
                case Mode.RECORDING:
                    setFrame(btnRecordListen, FRAME_DISABLED);
                    setFrame(btnRecordShadowing, FRAME_DISABLED);
                    setFrame(btnRecordStart, FRAME_PROCESSING);
                    setFrame(btnRecordPlay, FRAME_DISABLED);
                    setFrame(btnRecordSave, FRAME_DISABLED);
                    setFrame(btnRecordFinal, FRAME_DISABLED);
                    break;
                case Mode.PLAYING:
                    setFrame(btnRecordListen, FRAME_DISABLED);
                    setFrame(btnRecordShadowing, FRAME_DISABLED);
                    setFrame(btnRecordStart, FRAME_DISABLED);
                    setFrame(btnRecordPlay, FRAME_PROCESSING);
                    setFrame(btnRecordSave, FRAME_DISABLED);
                    setFrame(btnRecordFinal, FRAME_DISABLED);
                    break;
                case Mode.SAVING:
                    setFrame(btnRecordListen, FRAME_DISABLED);
                    setFrame(btnRecordShadowing, FRAME_DISABLED);
                    setFrame(btnRecordStart, FRAME_DISABLED);
                    setFrame(btnRecordPlay, FRAME_PROCESSING);
                    setFrame(btnRecordSave, FRAME_PROCESSING);
                    setFrame(btnRecordFinal, FRAME_DISABLED);
                    break;
            }
    }

    /// <summary>
    /// Null objects are skipped, so optional buttons need no checks at call sites.
    /// </summary>
    public void setFrame(TagImageObject obj, int frame)
    {
        if (obj != null)
        {
            Button button = obj.GetComponent<Button>();
            if (button != null)
            {
                if (frame == FRAME_ENABLED)
                {
                    // With no recorded clip, Play keeps its previous state: returning here skips
                    // both enabling the button and changing its sprite.
                    if (obj.Equals(btnRecordPlay))
                    {
                        if (MplayerRecord.clip == null)
                            return;
                    }
                    button.enabled = true;
                    // Moves an enabled Start or Play to the end of its sibling list, so it is
                    // drawn on top of overlapping siblings.
                    if (obj.Equals(btnRecordStart) || obj.Equals(btnRecordPlay))
                    {
                        obj.transform.SetAsLastSibling();
                    }
                }
                else if (frame == FRAME_DISABLED)
                {
                    button.enabled = false;
                }
            }
            Singleton<SpriteManager>.Instance.SetFrame(obj.Image, frame, true);
        }
    }

    public void startRecord()
    {
        lock (lockObject)
        {
            startRecordInternal();
        }
    }

    /// <summary>
    /// Begins a microphone capture from the first device into MplayerRecord.clip. With no device it
    /// still enters RECORDING and animates the button but captures nothing. An
    /// InvalidOperationException or IOException calls stopRecord, which acts because mode is
    /// already RECORDING.
    /// </summary>
    public void startRecordInternal()
    {
        lock (lockObject)
        {
            Log.d("RECORD", "OK G. 녹음시작");
            if (mode == Mode.RECORDING)
                return;
            mode = Mode.RECORDING;
            try
            {
                // The previous recording may be playing from the same source whose clip is
                // replaced below.
                if (MplayerRecord.isPlaying)
                    MplayerRecord.Stop();
                if (Microphone.devices.Length > 0)
                {
                    // Any capture still running on the device is ended first, so Start below
                    // begins a fresh one.
                    if (Microphone.IsRecording(Microphone.devices[0]))
                        Microphone.End(Microphone.devices[0]);
                    int minFreq;
                    int maxFreq;
                    int sampleRate = 44100;
                    Microphone.GetDeviceCaps(Microphone.devices[0], out minFreq, out maxFreq);
                    // Zero for both caps means the device reports no fixed range, so 44100 Hz is
                    // used; otherwise capture runs at the device's maximum rate.
                    if (minFreq == 0 && maxFreq == 0)
                        maxFreq = sampleRate;
                    // Non-looping 300-second clip: capture stops filling it after five minutes,
                    // and the clip keeps that full length even when the recording is shorter.
                    MplayerRecord.clip = Microphone.Start(Microphone.devices[0], false, 300, maxFreq);
                    this.recordTime = Time.time;
                    StartCoroutine(WaitStartRecord());
                }
                Singleton<EffectManager>.Instance.AddEffect<FrameLoopEffect2>(btnRecordStart.Image.gameObject).Init(EFFECT1, FRAME_PROCESSING, FRAME_PROCESSING2, 0.1f);
            }
            catch (System.InvalidOperationException)
            {
                stopRecord();
            }
            catch (System.IO.IOException e)
            {
                print(e.Message);
                stopRecord();
            }
        }
    }

    /// <summary>
    /// Waits until the device has written its first samples (position above zero) before setting
    /// ignoreListenerVolume on the record source.
    /// </summary>
    private IEnumerator WaitStartRecord()
    {
        yield return new WaitUntil(() => { return Microphone.GetPosition(Microphone.devices[0]) > 0; });
        MplayerRecord.ignoreListenerVolume = true;
    }


    /// <summary>
    /// Hook that ends any recording in progress; it does nothing in other modes.
    /// </summary>
    public void onStop()
    {
        lock (lockObject)
        {
            stopRecord();
        }
    }

    /// <summary>
    /// Acts only in RECORDING. It ends the capture, turns recordTime from a start timestamp into a
    /// duration (started at 12.5 and stopped at 17.0 gives 4.5 seconds), and stores the clip name
    /// that startPlayInternal requires. recorded and canSave are set even when no device captured
    /// anything.
    /// </summary>
    public void stopRecord()
    {
        lock (lockObject)
        {
            if (mode != Mode.RECORDING)
                return;
            mode = Mode.NONE;
            JEffect effect = Singleton<EffectManager>.Instance.FindEffect(btnRecordStart.Image.gameObject, EFFECT1);
            if (effect != null)
                effect.stop();
            try
            {
                if (MplayerRecord.isPlaying)
                    MplayerRecord.Stop();
                if (Microphone.devices.Length > 0 && Microphone.IsRecording(Microphone.devices[0]))
                {
                    Microphone.End(Microphone.devices[0]);
                    recordTime = Time.time - recordTime;
                    Debug.Log("Pos " + Microphone.GetPosition(Microphone.devices[0]));
                    Debug.Log("Record Time " + recordTime);
                    lastFileName = MplayerRecord.clip.name;
                }
            }
            catch (System.InvalidOperationException)
            {
            }
            
            if (!recorded)
                recorded = true;
            canSave = true;
        }
    }

    public void startPlay()
    {
        lock (lockObject)
        {
            startPlayInternal();
        }
    }

    /// <summary>
    /// lastFileName is set only by stopRecord, so playback waits for the first finished recording.
    /// The timer coroutine is started before Play and kept in playTimer; played is set after the
    /// attempt, which enables Final on the next idle repaint.
    /// </summary>
    public void startPlayInternal()
    {
        lock (lockObject)
        {
            if (mode == Mode.PLAYING)
                return;
            mode = Mode.PLAYING;
            if (lastFileName == null)
            {
                return;
            }
            Debug.Log("lastFileName="+lastFileName);
            try
            {
                Debug.Log("START Play " + (MplayerRecord.clip?.ToString() != null));
                if (MplayerRecord.clip != null)
                {
                    if (MplayerRecord.isPlaying)
                        MplayerRecord.Stop();
                    playTimer = StartCoroutine(CompletionListener(btnRecordPlay));
                    MplayerRecord.Play();
                }
                Singleton<EffectManager>.Instance.AddEffect<FrameLoopEffect2>(btnRecordPlay.Image.gameObject).Init(EFFECT1, FRAME_PROCESSING, FRAME_PROCESSING2, 0.1f);
            }
            catch (System.InvalidOperationException)
            {
                stopPlay();
            }
            catch (System.IO.IOException e)
            {
                print(e.Message);
                stopPlay();
            }
            
            if (!played)
                played = true;
        }
    }

    /// <summary>
    /// Cancels the pending timer first; otherwise it would later reset mode and repaint on its own,
    /// even during a new activity.
    /// </summary>
    public void stopPlay()
    {
        lock (lockObject)
        {
            if (mode != Mode.PLAYING)
                return;
            mode = Mode.NONE;
            if (playTimer != null)
            {
                StopCoroutine(playTimer);
                playTimer = null;
            }
            JEffect effect = Singleton<EffectManager>.Instance.FindEffect(btnRecordPlay.Image.gameObject, EFFECT1);
            if (effect != null) 
                effect.stop();
            try
            {
                if (MplayerRecord.isPlaying)
                    MplayerRecord.Stop();
            }
            catch (System.InvalidOperationException)
            {
            }
        }
    }

    private void SetRecordButtonLayer()
    {
        if (btnRecordStart != null)
            btnRecordStart.transform.SetAsFirstSibling();
        if (btnRecordPlay != null)
            btnRecordPlay.transform.SetAsFirstSibling();
    }

    /// <summary>
    /// Plays the question clip and animates the Listen button; listened becomes true even when Play
    /// throws, which still unlocks the next step.
    /// </summary>
    public void startListen()
    {
        lock (lockObject)
        {
            if (mode == Mode.LISTENING)
                return;
            mode = Mode.LISTENING;
            try
            {
                MplayerListen.Play();
                Singleton<EffectManager>.Instance.AddEffect<FrameLoopEffect2>(btnRecordListen.Image.gameObject).Init(EFFECT1, FRAME_PROCESSING, FRAME_PROCESSING2, 0.1f);
            }
            catch (System.InvalidOperationException)
            {
                stopListen();
            }
            if (!listened)
                listened = true;
        }
    }

    /// <summary>
    /// Pauses rather than stops the question source, and the looping CompletionListener then sees
    /// isPlaying drop and resets mode as well.
    /// </summary>
    public void stopListen()
    {
        lock (lockObject)
        {
            if (mode != Mode.LISTENING)
                return;
            mode = Mode.NONE;
            JEffect effect = Singleton<EffectManager>.Instance.FindEffect(btnRecordListen.gameObject, EFFECT1);
            if (effect != null) 
                effect.stop();
            try
            {
                if (MplayerListen.isPlaying)
                    MplayerListen.Pause();
            }
            catch (System.InvalidOperationException)
            {
            }
        }
    }

    /// <summary>
    /// Returns to idle only when saving is the current mode.
    /// </summary>
    public void stopSave()
    {
        lock (lockObject)
        {
            if (mode != Mode.SAVING)
                return;
            mode = Mode.NONE;
        }
    }

    /// <summary>
    /// Shadowing plays no audio here; it animates the shadowing button when there is one and sets
    /// shadowed, which enables Start in refreshButtons when a shadowing button exists.
    /// </summary>
    public void startShadowing()
    {
        lock (lockObject)
        {
            if (mode == Mode.SHADOWING)
                return;
            mode = Mode.SHADOWING;
            try
            {
                if (btnRecordShadowing != null)
                    Singleton<EffectManager>.Instance.AddEffect<FrameLoopEffect2>(btnRecordShadowing.Image.gameObject).Init(EFFECT1, FRAME_PROCESSING, FRAME_PROCESSING2, 0.1f);
            }
            catch (System.InvalidOperationException)
            {
                stopShadowing();
            }
            if (!shadowed)
                shadowed = true;
        }
    }

    public void stopShadowing()
    {
        lock (lockObject)
        {
            if (mode != Mode.SHADOWING)
                return;
            mode = Mode.NONE;
            // The null check matters because the shadowing button is optional.
            JEffect effect = btnRecordShadowing != null ? Singleton<EffectManager>.Instance.FindEffect(btnRecordShadowing.Image.gameObject, EFFECT1) : null;
            if (effect != null) 
                effect.stop();
        }
    }
}
