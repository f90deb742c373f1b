using UnityEngine;
using UnityEngine.UI;
using Sdk;

public class GLView : MonoBehaviour {

    public GameMain sImg;

    private Sdk.Renderer mRenderer;

    /// <summary>
    /// Must be called before Start runs, since Start and Update use mRenderer without a null check.
    /// </summary>
    public void setRenderer(Sdk.Renderer renderer) {
        mRenderer = renderer;
    }

    // Use this for initialization
    void Start () {
        mRenderer.onSurfaceCreated();
    }
	
	// Update is called once per frame
	void Update () {
        mRenderer.onDrawFrame();
    }

    public void Init(GameMain img)
    {
        sImg = img;
    }
}
