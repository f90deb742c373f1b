/*
 * Base class for every screen; it shows and hides its GameObject and loads its contents on the
 * first appearance only. It also runs a one-shot per-frame action chain in DoGame. Subclasses
 * supply the loading, the appearance hook and back handling.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class Screen : MonoBehaviour, NetworkReconnector
{

    public ScreenContainer screenContainer;
    public GameObject      Modal;
    public Transform       Topbar;

    public bool isLoadScreenData = false;

    /// <summary>
    /// ClearScreen runs after LoadScreenDataInternal, so children built while loading start out
    /// hidden until the subclass activates them.
    /// </summary>
    public void LoadScreenData()
    {
        if (!isLoadScreenData)
        {
            LoadScreenDataInternal();
        }
        ClearScreen();
        isLoadScreenData = true;
    }

    protected abstract void LoadScreenDataInternal();

    public virtual void onAppear() {
        gameObject.SetActive(true);
        if (!isLoadScreenData)
        {
            LoadScreenData();
        }
        onAppearInternal();
    }

    protected abstract void onAppearInternal();

    public virtual void onDisappear() {
        gameObject.SetActive(false);
    }

    static int ssc;
    /// <summary>
    /// Re-sends the request whose id was captured before it failed, then runs onAppear again.
    /// </summary>
    public void onNetworkReconnect(uint requestID) {
        Scenegleton<CoroutineManager>.Instance.SendREquest(requestID);
        onAppear();
    }

    public void onResume() {
    }

    public virtual void onStop() {
    }

    public abstract void onBackPressed();

    public virtual void PushButton(GameObject pushObject) {
    }

    protected System.Action commonDoGame;
    protected System.Action<bool> prevDoGame;
    protected System.Action<bool> currDoGame;
    /// <summary>
    /// Runs at most one new action per call: the previous action is told false, the shared action
    /// runs, then the new action is told true. After that it becomes the previous one and the slot
    /// clears until a subclass sets currDoGame again.
    /// </summary>
    public virtual void DoGame() {

        if (currDoGame == null)
        {
            return;
        }

        if (prevDoGame != null)
        {
            prevDoGame(false);
        }
        if (commonDoGame != null)
        {
            commonDoGame();
        }

        currDoGame(true);

        prevDoGame = currDoGame;
        currDoGame = null;
    }

    public virtual void onHomeButton() {
    }

    public void showToast(string text, bool isLong)
    {
        Scenegleton<NativePlugin>.Instance.Toast(text, true);
    }

    public void showTimewait(string text, bool isLong)
    {
    }

    public virtual bool isReady() {
        return true;
    }

    protected void ClearScreen() {
        var childs = transform.childCount;
        for (int i = 0; i < childs; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    public void OnCloseModal() {
        if (Modal != null)
        {
            Modal.SetActive(false);

        }
        // onCloseModal fires only while this screen is active, so a hidden screen ignores modal
        // closes.
        if (gameObject.activeSelf)
        {
            onCloseModal();
        }
    }

    protected virtual void onCloseModal()
    {
    }

}
