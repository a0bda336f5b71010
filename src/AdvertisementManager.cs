/*
 * Bridges Unity to the Android activity over JNI to turn banner ads on, off, shown or hidden. Each
 * of the four methods repeats the same steps: attach the thread, read UnityPlayer.currentActivity,
 * look up a no-argument void Java method on the activity class, call it only when the running
 * activity is an instance of that class, record the result in IsAdvVisible, and release the local
 * references. No JNI handles are kept between calls, so every call looks the classes and method up
 * again.
 */
using UnityEngine;
using System;

public static class AdvertisementManager {

   /// <summary>
   /// 배너광고가 생성되었는지 여부
   /// </summary>
    public static bool m_adShowing = false;
    /// <summary>
    /// Set true by EnableAds and ShowAds and false by DisableAds and HideAds, but only when the
    /// Java method was actually called; if the activity is not the expected class the flag keeps
    /// its old value.
    /// </summary>
    public static bool IsAdvVisible = false;

    public static void EnableAds()
    {
        // JNI calls need a JNI environment on the calling thread, so the thread is attached before
        // any lookup.
        AndroidJNI.AttachCurrentThread();
        IntPtr actClass = AndroidJNI.FindClass("com/unity3d/player/UnityPlayer");
        IntPtr actStatic = AndroidJNI.GetStaticFieldID(actClass, "currentActivity", "Landroid/app/Activity;");
        IntPtr actObj = AndroidJNI.GetStaticObjectField(actClass, actStatic);

        IntPtr objClass = AndroidJNI.FindClass("com/Test/AdmobTestActivity");
        IntPtr methodID = AndroidJNI.GetMethodID(objClass, "EnableAds", "()V");

        // Calling a method ID on an object of an unrelated class is not valid in JNI, so a
        // different activity simply skips the call and the flag update.
        if (AndroidJNI.IsInstanceOf(actObj, objClass) == true)
        {
            jvalue[] args = new jvalue[1];
            AndroidJNI.CallVoidMethod(actObj, methodID, args);
            IsAdvVisible = true;
        }

        // FindClass and GetStaticObjectField return local references, which are released here; the
        // field and method IDs are not references and need no release.
        AndroidJNI.DeleteLocalRef(objClass);
        AndroidJNI.DeleteLocalRef(actObj);
        AndroidJNI.DeleteLocalRef(actClass);
    }

    public static void DisableAds()
    {
        AndroidJNI.AttachCurrentThread();
        IntPtr actClass = AndroidJNI.FindClass("com/unity3d/player/UnityPlayer");
        IntPtr actStatic = AndroidJNI.GetStaticFieldID(actClass, "currentActivity", "Landroid/app/Activity;");
        IntPtr actObj = AndroidJNI.GetStaticObjectField(actClass, actStatic);

        IntPtr objClass = AndroidJNI.FindClass("com/Test/AdmobTestActivity");
        IntPtr methodID = AndroidJNI.GetMethodID(objClass, "DisableAds", "()V");

        if (AndroidJNI.IsInstanceOf(actObj, objClass) == true)
        {
            jvalue[] args = new jvalue[1];
            AndroidJNI.CallVoidMethod(actObj, methodID, args);
            IsAdvVisible = false;
        }

        AndroidJNI.DeleteLocalRef(objClass);
        AndroidJNI.DeleteLocalRef(actObj);
        AndroidJNI.DeleteLocalRef(actClass);
    }

    public static void HideAds()
    {
        AndroidJNI.AttachCurrentThread();
        IntPtr actClass = AndroidJNI.FindClass("com/unity3d/player/UnityPlayer");
        IntPtr actStatic = AndroidJNI.GetStaticFieldID(actClass, "currentActivity", "Landroid/app/Activity;");
        IntPtr actObj = AndroidJNI.GetStaticObjectField(actClass, actStatic);

        IntPtr objClass = AndroidJNI.FindClass("com/Test/AdmobTestActivity");
        // The Java name here is HideAdv, and ShowAds uses ShowAdv, unlike the C# method names; the
        // string must match the activity's method exactly.
        IntPtr methodID = AndroidJNI.GetMethodID(objClass, "HideAdv", "()V");

        if (AndroidJNI.IsInstanceOf(actObj, objClass) == true)
        {
            jvalue[] args = new jvalue[1];
            AndroidJNI.CallVoidMethod(actObj, methodID, args);
            IsAdvVisible = false;
        }

        AndroidJNI.DeleteLocalRef(objClass);
        AndroidJNI.DeleteLocalRef(actObj);
        AndroidJNI.DeleteLocalRef(actClass);
    }

    public static void ShowAds()
    {
        AndroidJNI.AttachCurrentThread();
        IntPtr actClass = AndroidJNI.FindClass("com/unity3d/player/UnityPlayer");
        IntPtr actStatic = AndroidJNI.GetStaticFieldID(actClass, "currentActivity", "Landroid/app/Activity;");
        IntPtr actObj = AndroidJNI.GetStaticObjectField(actClass, actStatic);

        IntPtr objClass = AndroidJNI.FindClass("com/Test/AdmobTestActivity");
        IntPtr methodID = AndroidJNI.GetMethodID(objClass, "ShowAdv", "()V");

        if (AndroidJNI.IsInstanceOf(actObj, objClass) == true)
        {
            jvalue[] args = new jvalue[1];
            AndroidJNI.CallVoidMethod(actObj, methodID, args);
            IsAdvVisible = true;
        }

        AndroidJNI.DeleteLocalRef(objClass);
        AndroidJNI.DeleteLocalRef(actObj);
        AndroidJNI.DeleteLocalRef(actClass);
    }
}
