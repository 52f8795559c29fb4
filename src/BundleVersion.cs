/*
 * Returns the app's version name on Android by asking the current activity's PackageManager for
 * its own PackageInfo through JNI, and null on other platforms.
 */
using System;
using UnityEngine;

public static class BundleVersion {

    // 全般
    interface IImpl {
        String bundleVersion { get; }
    }

    class DefaultImpl : IImpl {
        public String bundleVersion { get{ return null; } }
    }

    // Android

    class AndroidImpl : IImpl {
        public String bundleVersion {
            get {
                AndroidJavaClass  jc = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
		        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>( "currentActivity" );
		        AndroidJavaObject context =  jo.Call<AndroidJavaObject>("getApplicationContext");
                AndroidJavaObject pm = context.Call<AndroidJavaObject>("getPackageManager");
                String packageName = context.Call<String>("getPackageName");
                // Reads the GET_ACTIVITIES constant from the PackageManager and passes it as the
                // getPackageInfo flags.
                var flag = pm.GetStatic<Int32>("GET_ACTIVITIES");
                AndroidJavaObject packageInfo = pm.Call<AndroidJavaObject>("getPackageInfo", packageName, flag);
                return packageInfo.Get<String>("versionName");
            }
        }
    }

    /// <summary>
    /// Chosen once, when the class is first used, but the Android lookup itself runs again on every
    /// read.
    /// </summary>
    static IImpl _impl = Application.platform == RuntimePlatform.Android ? (IImpl)new AndroidImpl() : new DefaultImpl();

    public static String bundleVersion {
        get{ return _impl.bundleVersion; }
    }
}
