// Stand-in for WebViewObject of the unity-webview plug-in: there is no web view here, so it keeps
// what it was given to load and whether it is shown, and prints each load.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	// The last URL or HTML loaded (or null), and whether the view is shown.
	string url;
	string html;
	bool visibility;

	/// <summary>
	/// No page runs here, so the callbacks are never called.
	/// </summary>
	public void Init(Action<string> cb = null, Action<string> err = null, Action<string> ld = null,
		bool enableWKWebView = true, int wkContentMode = 0, bool wkAllowsLinkPreview = true)
	{
	}

	/// <summary>
	/// Margins place the native view on the screen; with no view there is nothing to place.
	/// </summary>
	public void SetMargins(int left, int top, int right, int bottom)
	{
	}

	/// <summary>
	/// An empty URL is ignored, as the plug-in does.
	/// </summary>
	public void LoadURL(string url)
	{
		if (string.IsNullOrEmpty(url)) {
			return;
		}
		this.url = url;
		html = null;
		Debug.Log("WEBVIEW LOAD " + url);
	}

	public void LoadHTML(string html, string baseUrl)
	{
		this.html = html;
		url = null;
		Debug.Log("WEBVIEW LOAD HTML " + html.Length + " chars, base " + baseUrl);
	}

	public void SetVisibility(bool v)
	{
		visibility = v;
	}
}
