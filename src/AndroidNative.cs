/// <summary>
/// Android native.
/// Class for easy access to android java api.
/// </summary>
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Wraps calls from Unity into Android Java. Objects built through GetJavaObject are cached per
/// class name; the Call, Get and CallOnUiThread overloads build a new object on every call.
/// </summary>
public class AndroidNative : Singleton<AndroidNative>
{
    public AndroidJavaObject UnityPlayerActivity;

    private Dictionary<string, AndroidJavaObject> javaObjects = new Dictionary<string, AndroidJavaObject>();

    #region constructors
    public AndroidNative()
    {
        // Read once when the singleton is made; the UI-thread helpers post through this activity.
        UnityPlayerActivity = GetStatic<AndroidJavaObject>("com.unity3d.player.UnityPlayer", "currentActivity");
    }

    #endregion

    public void GenerateJavaObject(string className, params object[] constructorArgs)
    {
        GetJavaObject(className, constructorArgs);
    }

    #region private methods

    /// <summary>
    /// The first construction wins: later constructorArgs for a class already cached are ignored. A
    /// failed construction returns null and is not cached, so it is tried again next time.
    /// </summary>
    private AndroidJavaObject GetJavaObject(string className, params object[] constructorArgs)
    {
        if(!javaObjects.ContainsKey(className))
        {
            try
            {
                javaObjects[className] = new AndroidJavaObject(className, constructorArgs);
            }
            catch (Exception e)
            {
                Debug.LogWarning(e.Message);
                return null;
            }
        }
        return javaObjects[className];
    }

    #endregion

    #region instanciated object

    /// <summary>
    /// javaClass의 non-static 함수인 methodName을 실행한다.
    /// ex) [java class] public void example() 함수를 호출하는 경우
    ///     Call("com.(패키지명).example", "example")
    /// </summary>
    /// <param name="className">클래스 명</param>
    /// <param name="methodName">함수명</param>
    /// <param name="args">함수의 매개변수들</param>
    public void Call(string className, string methodName, params object[] args)
    {
        // A new object is made each time and not cached, and constructor exceptions here are not
        // caught.
        ObjectCall(new AndroidJavaObject(className), methodName, args);
    }

    /// <summary>
    /// javaClass의 non-static 함수인 methodName을 실행한다.
    /// ex) [java class] public void example() 함수를 호출하는 경우
    ///     Call("com.(패키지명).example", "example")
    /// </summary>
    /// <param name="className">클래스 명</param>
    /// <param name="constructorArgs">생성자에 들어가는 매개변수들</param>
    /// <param name="methodName">함수명</param>
    /// <param name="args">함수의 매개변수들</param>
    public void Call(string className, object[] constructorArgs, string methodName, params object[] args)
    {
        ObjectCall(new AndroidJavaObject(className, constructorArgs), methodName, args);
    }
    /// <summary>
    /// javaClass의 non-static 함수인 methodName을 실행하고 결과값을 반환한다.
    /// ex) [java class] public int example() 함수를 호출하는 경우
    ///     Call("com.(패키지명).example", "example")
    /// </summary>
    /// <typeparam name="T">반환하는 형</typeparam>
    /// <param name="className">클래스 명</param>
    /// <param name="methodName">함수명</param>
    /// <param name="args">함수의 매개변수들</param>
    public T Call<T>(string className, string methodName, params object[] args)
    {
        return ObjectCall<T>(new AndroidJavaObject(className), methodName, args);
    }

    /// <summary>
    /// javaClass의 non-static 함수인 methodName을 실행하고 결과값을 반환한다.
    /// ex) [java class] public int example() 함수를 호출하는 경우
    ///     Call("com.(패키지명).example", "example")
    /// </summary>
    /// <typeparam name="T">반환하는 형</typeparam>
    /// <param name="className">클래스 명</param>
    /// <param name="constructorArgs">생성자에 들어가는 매개변수들</param>
    /// <param name="methodName">함수명</param>
    /// <param name="args">함수의 매개변수들</param>
    public T Call<T>(string className, object[] constructorArgs, string methodName, params object[] args)
    {
        return ObjectCall<T>(new AndroidJavaObject(className, constructorArgs), methodName, args);
    }

    /// <summary>
    /// javaClass의 non-static 변수인 valueName을 반환한다.
    /// ex) [java class] public int test_variable을 호출하는 경우
    ///     Get<int>("com.(패키지명).example", "test_variable")
    /// </summary>
    /// <typeparam name="T">반환하는 변수의 형</typeparam>
    /// <param name="className">클래스 명</param>
    /// <param name="valueName">변수명</param>
    /// <param name="constructorArgs">생성자에 들어가는 매개변수들</param>
    public T Get<T>(string className, string valueName, params object[] constructorArgs)
    {
        return ObjectGet<T>(new AndroidJavaObject(className, constructorArgs), valueName);
    }

    /// <summary>
    /// Unity의 초기 Thread를 제외한 별도의 Thread에서 Native Plugin의 UI를 조작하기 위한 방법
    /// </summary>
    public void CallOnUiThread(string className, string methodName, params object[] args)
    {
        ObjectCallOnUiThread(new AndroidJavaObject(className), methodName, args);
    }

    #endregion

    #region static object

    /// <summary>
    /// javaClass의 static 함수인 methodName을 실행한다.
    /// ex) [java class] public static void example() 함수를 호출하는 경우
    ///     CallStatic("com.(패키지명).example", "example")
    /// </summary>
    /// <param name="className">클래스 명</param>
    /// <param name="methodName">함수명</param>
    /// <param name="args">함수의 매개변수들</param>
    public void CallStatic(string className, string methodName, params object[] args)
    {
        try
        {
            new AndroidJavaClass(className).CallStatic(methodName, args);
        }
        catch (Exception e)
        {
            Debug.LogWarning(e.Message);
        }
    }

    /// <summary>
    /// javaClass의 static 함수인 methodName을 실행하고 결과값을 반환한다.
    /// ex) [java class] public static int example() 함수를 호출하는 경우
    ///     Call("com.(패키지명).example", "example")
    /// </summary>
    /// <typeparam name="T">반환하는 형</typeparam>
    /// <param name="className">클래스 명</param>
    /// <param name="methodName">함수명</param>
    /// <param name="args">함수의 매개변수들</param>
    public T CallStatic<T>(string className, string methodName, params object[] args)
    {
        try
        {
            return new AndroidJavaClass(className).CallStatic<T>(methodName, args);
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
            // On any Java failure the call returns default(T), so 0 or null can mean either the
            // real result or an error.
            return default(T);
        }
    }

    /// <summary>
    /// javaClass의 static 변수인 valueName을 반환한다.
    /// ex) [java class] public static int test_variable을 호출하는 경우
    ///     GetStatic<int>("com.(패키지명).example", "test_variable")
    /// </summary>
    /// <typeparam name="T">반환하는 변수의 형</typeparam>
    /// <param name="className">클래스 명</param>
    /// <param name="valueName">변수명</param>
    public T GetStatic<T>(string className, string valueName)
    {
        try
        {
            return new AndroidJavaClass(className).GetStatic<T>(valueName);
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
            return default(T);
        }
    }
    /// <summary>
    /// Unity의 초기 Thread를 제외한 별도의 Thread에서 Native Plugin의 UI를 조작하기 위한 방법
    /// </summary>
    public void CallStaticOnUiThread(string className, string methodName, params object[] args)
    {
        try
        {
            // The runnable's body runs later on the UI thread, outside this try, so its exceptions
            // are not caught here.
            UnityPlayerActivity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
            {
                new AndroidJavaClass(className).CallStatic(methodName, args);
            }));
        }
        catch (Exception e)
        {
            Debug.LogWarning(e.Message);
        }
    }

    #endregion
    #region create object
    public AndroidJavaObject GetObject(string className, params object[] constructorArgs)
    {
        return GetJavaObject(className, constructorArgs);
    }
    #endregion

    #region instanciated javaObject

    public void ObjectCall(string className, string methodName, params object[] args)
    {
        // A failed GetJavaObject passes null on, and the call then fails inside the try and is
        // only logged.
        ObjectCall(GetJavaObject(className), methodName, args);
    }
    private void ObjectCall(AndroidJavaObject javaObject, string methodName, params object[] args)
    {
        try
        {
            javaObject.Call(methodName, args);
        }
        catch (Exception e)
        {
            Debug.LogWarning(e.Message);
        }
    }
    public T ObjectCall<T>(string className, string methodName, params object[] args)
    {
        return ObjectCall<T>(GetJavaObject(className), methodName, args);
    }
    private T ObjectCall<T>(AndroidJavaObject javaObject, string methodName, params object[] args)
    {
        try
        {
            return javaObject.Call<T>(methodName, args);
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
            return default(T);
        }
    }

    public T ObjectGet<T>(string className, string valueName)
    {
        return ObjectGet<T>(GetJavaObject(className), valueName);
    }

    public T ObjectGet<T>(AndroidJavaObject javaObject, string valueName)
    {
        try
        {
            return javaObject.Get<T>(valueName);
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
            return default(T);
        }
    }

    /// <summary>
    /// Unity의 초기 Thread를 제외한 별도의 Thread에서 Native Plugin의 UI를 조작하기 위한 방법
    /// </summary>
    public void ObjectCallOnUiThread(string className, string methodName, params object[] args)
    {
        ObjectCallOnUiThread(GetJavaObject(className), methodName, args);
    }
    /// <summary>
    /// Unity의 초기 Thread를 제외한 별도의 Thread에서 Native Plugin의 UI를 조작하기 위한 방법
    /// </summary>
    public void ObjectCallOnUiThread(AndroidJavaObject javaObject, string methodName, params object[] args)
    {
        try
        {
            UnityPlayerActivity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
            {
                javaObject.Call(methodName, args);
            }));
        }
        catch (Exception e)
        {
            Debug.LogWarning(e.Message);
        }
    }

    #endregion

    // GaaIap
    private const string CLASS_NAME = "com.gaa.iap.sdk.unity.PopupManager";

    /// <summary>
    /// Shows a native message popup, run on the Android UI thread.
    /// </summary>
    public static void ShowMessage(string title, string message, string ok)
    {
        Singleton<AndroidNative>.Instance.CallStaticOnUiThread(CLASS_NAME, "showMessagePopup", title, message, ok);
    }
}
