/*
 * Blocking overlay: On shows the background with an empty or given message, and Off hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Networking : Scenegleton<Networking>
{
    public GameObject BG;
    public Text Message;

    public void On()
    {
        BG.SetActive(true);
        Message.text = "";
    }

    public void On(string message)
    {
        BG.SetActive(true);
        Message.text = message;
    }

    public void Off()
    {
        BG.SetActive(false);
    }
}
