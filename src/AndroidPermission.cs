/*
 * Requests the Android runtime permissions the app needs, one at a time, and runs a callback once
 * none are missing. CheckOrRequestPermission queues each permission not yet granted, skipping
 * external storage write above SDK level 28. RequestPermission asks for the head of the queue
 * while WaitPermission waits for the answer, dequeues it if granted and asks for the next. When
 * the queue is empty, the stored permissionOK runs; a denial stops the chain without running it.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.Android;

public class AndroidPermission : AppSingleton<AndroidPermission>
{
    readonly string[] needPermissions = { Permission.Microphone, Permission.ExternalStorageWrite};
    Queue<string> permissions = new Queue<string>();
    Action permissionOK;
    /// <summary>
    /// Set to false before each request and to true by either callback; WaitPermission waits on it.
    /// </summary>
    bool answered;

    public void CheckOrRequestPermission(Action permissionOK)
    {
        this.permissionOK = permissionOK;

        permissions.Clear();

        AndroidJavaClass osBuild = new AndroidJavaClass("android.os.Build$VERSION");
        int sdkInt = osBuild.GetStatic<int>("SDK_INT");

        for (int i = 0; i < needPermissions.Length; ++i)
        {
            if (needPermissions[i] == Permission.ExternalStorageWrite && sdkInt > 28)
                continue;

            if (!Permission.HasUserAuthorizedPermission(needPermissions[i]))
            {
                permissions.Enqueue(needPermissions[i]);
            }
        }

        RequestPermission();    
    }

    private void RequestPermission()
    {
        if (permissions.Count > 0)
        {
            answered = false;
            StartCoroutine(WaitPermission());
            // The wait coroutine starts before the request and waits for the user's answer.
            var callbacks = new PermissionCallbacks();
            callbacks.PermissionGranted += _ => answered = true;
            callbacks.PermissionDenied += _ => answered = true;
            Permission.RequestUserPermission(permissions.Peek(), callbacks);
        }
        else
        {
            if (permissionOK != null)
                permissionOK();
        }
    }

    IEnumerator WaitPermission()
    {
        // Waits until the user grants or denies; a denial ends the requests without the success
        // callback.
        yield return new WaitUntil(()=>answered);
        if (!Permission.HasUserAuthorizedPermission(permissions.Peek()))
            yield break;
        permissions.Dequeue();
        RequestPermission();
    }
}
