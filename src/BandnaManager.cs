using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pairs a download thread with whether it is the active downloader or a waiter for its URL.
/// </summary>
public class DownloadMap
{
    // 압축 파일 다운로드 쓰레드
    private DownloadThread thread;
    private bool downloading;

    /// <summary>
    /// DownloadThread을 반환한다.
    /// </summary>
    /// <returns>DownloadThread</returns>
    public DownloadThread getThread()
    {
        return thread;
    }

    /// <summary>
    /// 압축파일 다운로드 쓰레드가 다운 받는 URL 정보
    /// </summary>
    /// <returns>URL 정보</returns>
    public Uri getURL()
    {
        if (thread == null)
            return null;
        else
            return thread.getURL();
    }
    /// <summary>
    /// 다운로드 쓰레드가 다운중이면 true, 아니면 false.
    /// </summary>
    /// <returns></returns>
    public bool isDownloading()
    {
        return downloading;
    }

    /// <summary>
    /// 파일 다운로드 맵 생성자
    /// </summary>
    /// <param name="thread">DownloadThread 다운로드 쓰레드</param>
    /// <param name="downloading">다운로드 쓰레드가 다운로드 하는 상태이면 true, 아니면 false.</param>
    public DownloadMap(DownloadThread thread, bool downloading)
    {
        if (thread == null) throw new System.ArgumentException("thread is null.");

        this.thread = thread;
        this.downloading = downloading;
    }

    /// <summary>
    /// url의 값 과 downloading이 true or false 이냐를 비교하여 같은지 비교
    /// </summary>
    /// <param name="url">url</param>
    /// <param name="downloading">다운로드 상태</param>
    /// <returns>url의 값이 같으면서 downloading이 같으면 true, 아니면 false</returns>
    public bool equals(Uri url, bool downloading)
    {
        // Uri equality; getURL is never null because the constructor rejects a null thread.
        return this.getURL().Equals(url) && (this.downloading == downloading);
    }
    public override string ToString()
    {
        return this.GetType().Name + " [thread=" + thread + "]";
    }
}

/// <summary>
/// DownloadMap에 대한 리스트 클래스.
/// 다운로드 쓰레드를 관리하고 등록 및 해제하는 기능이 들어 있다.
/// </summary>
public class DownloadMapList
{
    private object lockObject = new object();
    private List<DownloadMap> list = new List<DownloadMap>();

    /// <summary>
    /// DownloadMap에 대한 리스트 클래스 기본 생성자
    /// </summary>
    public DownloadMapList()
    {
    }

    /// <summary>
    /// DownloadMap에 대한 리스트 클래스.add
    /// </summary>
    /// <param name="thread">DownloadThread 다운로드 쓰레드</param>
    /// <param name="downloading">다운로드 쓰레드가 다운로드 하는 상태이면 true, 아니면 false.</param>
    public void add(DownloadThread thread, bool downloading)
    {
        // Only one active downloader is allowed per URL; any number of waiters may be registered.
        lock (lockObject)
        {
            if (downloading && getFirst(thread.getURL(), downloading) != null)
            {
                throw new ArgumentException("Already existed same url downloading thread");
            }
            list.Add(new DownloadMap(thread, downloading));
        }
    }

    public DownloadThread getDownloading(Uri url)
    {
        lock (lockObject)
        {
            return getFirst(url, true);
        }
    }

    /// <summary>
    /// url과 downloading 상태가 같은 첫 번째 DownloadThread을 반환
    /// </summary>
    /// <param name="url">검색하고자 하는 URL</param>
    /// <returns>찾고자 하는 DownloadThread</returns>
    public DownloadThread getFirst(Uri url, bool downloading)
    {
        // The lock is reentrant, so calls from add and getDownloading inside their own lock do not
        // deadlock.
        lock (lockObject)
        {
            foreach (DownloadMap d in list)
            {
                if (d.equals(url, downloading))
                {
                    return d.getThread();
                }
            }
            return null;
        }
    }

    /// <summary>
    /// url에 해당하는 다운로드 URL의 리스트를 반환
    /// </summary>
    /// <param name="url">검색하고자 하는 URL</param>
    /// <returns>찾고자 하는 DownloadThread</returns>
    public List<DownloadThread> getList(Uri url, bool downloading)
    {
        lock (lockObject)
        {
            List<DownloadThread> temp = new List<DownloadThread>();
            foreach (DownloadMap d in list)
            {
                if (d.equals(url, downloading))
                {
                    temp.Add(d.getThread());
                }
            }
            return temp;
        }
    }

    /// <summary>
    /// 다운로드 쓰레드를 list 에서 제거한다.
    /// </summary>
    /// <param name="thread">DownloadThread 다운로드 쓰레드 제거 대상</param>
    public void remove(DownloadThread thread)
    {
        // If the same thread was added twice, only the last entry is removed per call.
        lock (lockObject)
        {
            DownloadMap removingItem = null;
            foreach (DownloadMap d in list)
            {
                if (d.getThread() == thread)
                {
                    removingItem = d;
                }
            }
            if (removingItem != null)
            {
                list.Remove(removingItem);
            }
        }
    }

    /// <summary>
    /// Removes active and waiting entries for the URL alike.
    /// </summary>
    public void removeList(Uri url)
    {
        lock (lockObject)
        {
            List<DownloadMap> removingList = new List<DownloadMap>();
            foreach (DownloadMap d in list)
            {
                if (d.getURL().Equals(url))
                    removingList.Add(d);
            }

            list.RemoveAll(obj => removingList.Contains(obj));
        }
    }

    /// <summary>
    /// list의 갯수를 반환한다.
    /// </summary>
    /// <returns>list의 갯수</returns>
    public int size()
    {
        // Read without the lock, so the count may be stale while another thread is editing.
        return list.Count;
    }

    /// <summary>
    /// list가 empty 이면 true, 아니면 false
    /// </summary>
    /// <returns>list가 empty 이면 true, 아니면 false</returns>
    public bool isEmpty()
    {
        return list.Count == 0;
    }
}
