/*
 * Toggles its GameObject off and on in repeating cycles measured in onRunning calls rather than
 * time, and stops after a set number of cycles.
 */
using UnityEngine;

public class BlinkEffect : JEffect
{
    private int blinkHiddenDuration;
    private int blinkShowDuration;
    private int blinkTotalDuration;
    private int blinkIdx;
    private int blinkTimes;      // blink횟수
    private int currentBlinkTimes; // current blink횟수

    public BlinkEffect Init(string name, int blinkHiddenDuration, int blinkShowDuration, int blinkTimes)
    {
        this.Init(name);
        this.blinkHiddenDuration = blinkHiddenDuration;
        this.blinkShowDuration = blinkShowDuration;
        // One cycle lasts hidden plus shown calls, so 3 hidden and 2 shown gives 5 calls per
        // blink.
        this.blinkTotalDuration = blinkShowDuration + blinkHiddenDuration;
        this.blinkTimes = blinkTimes;
        this.currentBlinkTimes = 1;
        this.blinkIdx = 1;
        return this;
    }

    protected override bool onRunning()
    {
        // The object is hidden for the first blinkHiddenDuration calls of each cycle, then shown
        // for the rest.
        if (this.blinkIdx <= this.blinkHiddenDuration)
        {
            this.gameObject.SetActive(false);
        }
        else
        {
            this.gameObject.SetActive(true);
        }
        if (++this.blinkIdx > this.blinkTotalDuration)
        {
            // A blinkTimes of 0 or less never reaches the stop branch, so the blinking repeats
            // until the effect is stopped from outside.
            if (this.blinkTimes > 0 && this.currentBlinkTimes >= this.blinkTimes)
            {
                this.stop(null);
                return false;
            }
            else
            {
                this.currentBlinkTimes++;
                this.blinkIdx = 1;
            }
        }
        return true;
    }

    protected override void onStart()
    {
    }

    protected override bool onStop()
    {
        this.blinkHiddenDuration = 0;
        this.blinkShowDuration = 0;
        this.blinkIdx = 0;
        this.currentBlinkTimes = 0;
        return true;
    }
}
