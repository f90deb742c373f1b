/*
 * Gives the game one entry point for toasts, dialogs, progress, sharing, clipboard and YouTube,
 * each forwarded to the scene Dialog or to Application. Dialog methods first store their callbacks
 * in yesAction and noAction, which the private helpers read and hand to Dialog; Callback can also
 * run them by button index. Only one pair of callbacks is held at a time, so a new dialog replaces
 * the previous one's.
 */
using System;
using UnityEngine;

public class NativePlugin : AppSingleton<NativePlugin>
{
    private Action yesAction, noAction;

    /// <summary>
    /// Index 0 runs the no action and 1 the yes action; any other string does nothing.
    /// </summary>
    public void Callback(string buttonIndex)
    {
        if (buttonIndex == "0")
        {
            if (noAction != null) noAction();
            return;
        }

        if (buttonIndex == "1")
        {
            if (yesAction != null) yesAction();
            return;
        }
    }

    /// <summary>
    /// Routed to the one-argument toast, which uses a 1.2 second duration.
    /// </summary>
    public void Toast(string text, bool isLong = true)
    {
        toast(text);
    }
    public void Accept(string message, string buttonText = "OK", Action callback = null)
    {
        // Must be set before accept, which reads yesAction from the field rather than from a
        // parameter.
        yesAction = callback;

        accept(message, buttonText, GetType().Name, "Callback");
    }

    public void YesNo(string title, string message, string yesButtonText = "YES", string noButtonText = "NO", Action yesCallback = null, Action noCallback = null)
    {
        yesAction = yesCallback;
        noAction = noCallback;

        yesNo(title, message, yesButtonText, noButtonText, GetType().Name, "Callback");
    }

    /// <summary>
    /// Calls the same yesNo helper as the overload above; cancelabel is not forwarded.
    /// </summary>
    public void YesNo(string title, string message, bool cancelabel, string yesButtonText = null, string noButtonText = null, Action yesCallback = null, Action noCallback = null)
    {
        yesAction = yesCallback;
        noAction = noCallback;

        yesNo(title, message, yesButtonText, noButtonText, GetType().Name, "Callback");
    }

    public void GotoYoutube(string youtubeVideoId, bool lightboxMode)
    {
        gotoYoutube(youtubeVideoId);
    }

    public void GotoYoutubeApp(string youtube_video_id, bool isFull)
    {
        gotoYoutube(youtube_video_id);
    }

    public void Progress(string message, float percentage)
    {
        progress(message, percentage);
    }

    public void ShareWithText(string message, string title)
    {
        shareWithText(message);
    }

    public void CopyToClipboard(string text)
    {
        GUIUtility.systemCopyBuffer = text;
    }

#region PRIVATE
    private void toast(string text)
    {
        Scenegleton<Dialog>.Instance.Toast(text, 1.2f);
    }
    private void toast(string text, bool isLong)
    {
        Scenegleton<Dialog>.Instance.Toast(text, isLong ? 2f : 1.2f);
    }

    /// <summary>
    /// callbackObj and callbackAction are accepted but not used; Dialog receives the stored
    /// yesAction.
    /// </summary>
    private void accept(string message, string buttonText = "OK", string callbackObj = null, string callbackAction = null)
    {
        Scenegleton<Dialog>.Instance.Accept(message, buttonText, yesAction);
    }

    private void yesNo(string title, string message, string yesButtonText = "YES", string noButtonText = "NO", string callbackObj = null, string callbackAction = null)
    {
        Scenegleton<Dialog>.Instance.YesNo(title, message, yesButtonText, noButtonText, yesAction, noAction);
    }

    private void yesNo(string title, string message, bool cancelable, string yesButtonText = null, string noButtonText = null, string callbackObj = null, string callbackAction = null)
    {
        Scenegleton<Dialog>.Instance.YesNo(title, message, yesButtonText, noButtonText, yesAction, noAction);
    }

    /// <summary>
    /// Opens the video's watch page with Application.OpenURL by appending the id to the page
    /// address.
    /// </summary>
    private void gotoYoutube(string youtubeVideoId)
    {
        Application.OpenURL("https://www.youtube.com/watch?v=" + youtubeVideoId);
    }

    private void gotoYoutubeApp(string youtube_video_id)
    {
        Application.OpenURL("https://www.youtube.com/watch?v=" + youtube_video_id);
    }

    private void progress(string message, float percentage)
    {
        Scenegleton<Dialog>.Instance.Progress(message, percentage);
    }

    /// <summary>
    /// Sharing here logs the text and copies it to the system clipboard; the title is not used.
    /// </summary>
    private void shareWithText(string message)
    {
        Debug.Log("Share " + message);
        GUIUtility.systemCopyBuffer = message;
    }
#endregion
}
