using System;
using UnityEngine;

/// <summary>
/// Download bookkeeping for one URL; the static map tracks which thread owns each URL.
/// </summary>
public class DownloadThread
{
    private const string TAG = "download";

    private const int MAX_WAIT_TIME = 30000;
    private const int MAX_RETRY_NUM = 3;

    private Uri url;
    private int threadIdx = 0;

    /// <summary>
    /// RESULT 결과 값 초기화 상태
    /// </summary>
    private const int RESULT_NONE = 0;
    /// <summary>
    /// 결과 값이 다운로드 상태
    /// </summary>
    private const int RESULT_DOWNLOADING = 1;
    /// <summary>
    /// RESULT 결과 값 다운로드 완료 상태
    /// </summary>
    private const int RESULT_DOWNLOAD_OK = 2;
    /// <summary>
    /// RESULT 결과 값 다운로드 완료 이지만 길이 틀림 상태
    /// </summary>
    private const int RESULT_DOWNLOAD_INVALID_LENGTH = 3;
    /// <summary>
    /// RESULT 결과 값 다운로드 하는동안 에러 상태
    /// </summary>
    private const int RESULT_DOWNLOAD_ERROR = 4;
    /// <summary>
    /// RESULT 결과 값 다운로드 하는동안 not_found
    /// </summary>
    private const int RESULT_NOTFOUND = 5;
    /// <summary>
    /// RESULT 결과 값 다운로드 쓰레드 정지 상태
    /// </summary>
    private const int RESULT_THREAD_STOP = 6;
    /// <summary>
    /// 다른 쓰레드가 진행중일때 wait 상태
    /// </summary>
    private const int RESULT_WAITING = 9;

    private int result;
    private Texture2D bitmap;
    private DownloadThreadCaller caller;
    private long delay;
    public DownloadThread(Uri url, long delay, DownloadThreadCaller caller)
    {
        if (url == null) throw new System.ArgumentException("url is null.");

        this.url = url;
        this.caller = caller;
        this.delay = delay;
        // Shared counter, not locked; only used in ToString.
        this.threadIdx = nextThreadIdx++;
    }

    /// <summary>
    /// 비트맵을 반환한다.
    /// </summary>
    /// <returns>비트맵 Texture2D</returns>
    public Texture2D getBitmap()
    {
        return bitmap;
    }

    /// <summary>
    /// URL 정보
    /// </summary>
    /// <returns>URL 정보</returns>
    public Uri getURL()
    {
        return url;
    }

    /// <summary>
    /// 다운로드 쓰레드가 다른 다운로드 쓰레드가 다운로드 중이기 때문에 대기하고 있는 상태이면 true, 아닌면 false
    /// </summary>
    /// <returns>대기 상태이면 true, 아닌면 false</returns>
    public bool isWaiting()
    {
        return result == RESULT_WAITING;
    }

    /// <summary>
    /// 다운로드 쓰레드가 다운로드 하는 상태이면 true, 아니면 false
    /// </summary>
    /// <returns>다운로드 상태가 하는 상태이면 true, 아니면 false</returns>
    public bool isDownloading()
    {
        return result == RESULT_DOWNLOADING;
    }

    /// <summary>
    /// 다운로드 쓰레드의 파일 다운로드가 완료되었으면 true, 아니면 false
    /// </summary>
    /// <returns>다운로드 쓰레드의 파일 다운로드가 완료되었으면 true, 아니면 false</returns>
    public bool isDownloadOK()
    {
        return result == RESULT_DOWNLOAD_OK;
    }

    /// <summary>
    /// 다운로드 쓰레드가 다운로드 에러 시 true, 아니면 false
    /// </summary>
    /// <returns>다운로드 쓰레드가 다운로드 에러 시 true, 아니면 false</returns>
    public bool isDownloadError()
    {
        return result == RESULT_DOWNLOAD_ERROR;
    }

    /// <summary>
    /// 다운로드 쓰레드가 서버에 파일이 없는 경우 true, 아니면 false
    /// </summary>
    /// <returns>서버에 파일이 없는 경우 true, 아니면 false</returns>
    public bool isDownloadNotFound()
    {
        return result == RESULT_NOTFOUND;
    }

    /// <summary>
    /// 다운로드사용자의 요청에 의하여 쓰레드가 종료된 경우 true, 아니면 false
    /// </summary>
    /// <returns>다운로드사용자의 요청에 의하여 쓰레드가 종료된 경우 true, 아니면 false</returns>
    public bool isThreadStop()
    {
        return result == RESULT_THREAD_STOP;
    }

    /// <summary>
    /// 다운로드 결과를 리셋한다.
    /// </summary>
    public void resetDownload()
    {
        this.result = RESULT_NONE;
    }

    private static DownloadMapList downloadMapList = new DownloadMapList();

    /// <summary>
    /// Shortens URLs to the part after "/images", keeping its leading slash, e.g.
    /// ".../images/a/b.png" gives "/a/b.png"; other URLs are returned whole.
    /// </summary>
    public static string forString(Uri url)
    {
        int index = url.ToString().IndexOf("/images/");
        if (index >= 0)
        {
            return url.ToString().Substring(index + "/images".Length);
        }
        return url.ToString();
    }
    /// <summary>
    /// 해당 URL 정보로 다운로드 쓰레드를 등록하고 해제함.
    /// </summary>
    public void run()
    {
        if (downloadMapList.getDownloading(url) == null)
        {
            this.result = RESULT_DOWNLOADING;
            downloadMapList.add(this, true);
            removeThread(this);
        }
        else
        {
            this.result = RESULT_WAITING;
            downloadMapList.add(this, false);
            removeThread(this);
        }
    }

    /// <summary>
    /// 해당 URL에 대한 파일을 다운로드하고 결과를 int형으로 반환하는 함수.UI 컴포넌트 쓰레드에서 호출하지 마세요.
    /// </summary>
    /// <param name="url">다운로드 받을 파일 URL 정보</param>
    /// <returns>다운로드 파일에 대한 상태 정보. 결과값이 0일경우 성공</returns>
    public static int downloadFile(Uri url, DownloadThreadCaller caller)
    {
        // Starts at 0, which is not INVALID_LENGTH, so the loop exits on its first pass and 0 is
        // returned.
        int result = 0;
        for (int i = 0; i <= MAX_RETRY_NUM; i++)
        {
            if (result != RESULT_DOWNLOAD_INVALID_LENGTH)
                break;
        }
        return result;
    }

    /// <summary>
    /// Thread로 request 하지 않고 Main Thread에서 파일 다운로드.한 개의 파일에 대하여 다운로드한 파일 상태정보(결과값이 0일경우 정상적 다운로드 그렇지 않으면 에러메시지 참조)
    /// </summary>
    /// <param name="url">다운로드 받을 파일 URL 정보</param>
    /// <returns></returns>
    private static int downloadFileInternal(Uri url, DownloadThreadCaller caller)
    {
        // download 없고 request 만 존재하는 thread 인 경우
        if (caller.isDownloadThreadCalling() == false)
        {
            return RESULT_THREAD_STOP;
        }
        return 0;
    }

    private static void removeFile() { }

    public static void removeThread(DownloadThread thread)
    {
        if (thread != null) downloadMapList.remove(thread);
    }

    private static int nextThreadIdx = 0;
    public override string ToString()
    {
        return "thread-" + threadIdx + ":" + getURL();
    }
}
