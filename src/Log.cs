/*
 * Static wrapper around the Unity console that prefixes each message as TAG[tag]msg. The i, d and
 * v calls print only while enabled is set, which starts false; e always logs, as an error.
 */
using UnityEngine;
public class Log 
{
    private static bool enabled;
    public static bool getEnabled(){
        return enabled;
    }
    public static void setEnabled(bool b){
        enabled = b;
    }

    public static void i(string tag, string msg)
    {
        if (Log.enabled){
            Debug.Log(Log.TagFormat(tag, msg));
        }
    }

    public static void d(string tag, string msg)
    {
        if (Log.enabled){
            Debug.Log(Log.TagFormat(tag, msg));
        }
    }

    public static void e(string tag, string msg)
    {
        Debug.LogError(Log.TagFormat(tag, msg));
    }

    public static void v(string tag, string msg)
    {
        if (Log.enabled){
            Debug.Log(Log.TagFormat(tag, msg));
        }
    }

    private static string TagFormat(string tag, string msg)
    {
        return string.Format("TAG[{0}]{1}", tag, msg);
    }
}
