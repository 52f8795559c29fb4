// Stand-in for UnityEngine's WWW (a real HTTP GET on a background task) and for AndroidJavaClass/AndroidJavaObject:
// a plain device that answers the Java calls BundleVersion makes (activity, context, package manager, package info)
// from the stand-in player settings below.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        static readonly HttpClient _client = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };

        volatile bool _done;
        string _text, _error;

        public WWW(string url)
        {
            Task.Run(async () =>
            {
                try
                {
                    using (var response = await _client.GetAsync(url))
                    {
                        _text = await response.Content.ReadAsStringAsync();
                        if (!response.IsSuccessStatusCode) _error = string.Format("{0} {1}", (int)response.StatusCode, response.ReasonPhrase);
                    }
                }
                catch (Exception e)
                {
                    _error = e.GetBaseException().Message;
                }
                _done = true;
            });
        }

        public bool isDone { get { return _done; } }
        public string text { get { return _done && _text != null ? _text : ""; } }
        public string error { get { return _done ? _error : null; } }

        public void Dispose()
        {
        }
    }

    /// <summary>What the build's player settings would hold.</summary>
    static class PlayerSettings
    {
        internal const string bundleIdentifier = "com.example.game";
        internal const string bundleVersion = "1.0.0";
    }

    public class AndroidJavaObject
    {
        readonly string _className;

        public AndroidJavaObject(string className)
        {
            _className = className;
        }

        /// <summary>
        /// The arguments are ignored, and the answer depends only on the class and member name,
        /// where Unity's AndroidJavaObject calls the Java method through JNI. A member that Answer
        /// does not list throws a plain Exception, not Unity's AndroidJavaException.
        /// </summary>
        public T Call<T>(string methodName, params object[] args)
        {
            return (T)Answer(methodName);
        }

        public T Get<T>(string fieldName)
        {
            return (T)Answer(fieldName);
        }

        public T GetStatic<T>(string fieldName)
        {
            return (T)Answer(fieldName);
        }

        object Answer(string member)
        {
            switch (_className + "." + member)
            {
                case "com.unity3d.player.UnityPlayer.currentActivity":
                    return new AndroidJavaObject("android.app.Activity");
                case "android.app.Activity.getApplicationContext":
                    return new AndroidJavaObject("android.content.Context");
                case "android.content.Context.getPackageManager":
                    return new AndroidJavaObject("android.content.pm.PackageManager");
                case "android.content.Context.getPackageName":
                    return PlayerSettings.bundleIdentifier;
                case "android.content.pm.PackageManager.GET_ACTIVITIES":
                    return 1;
                case "android.content.pm.PackageManager.getPackageInfo":
                    return new AndroidJavaObject("android.content.pm.PackageInfo");
                case "android.content.pm.PackageInfo.versionName":
                    return PlayerSettings.bundleVersion;
            }
            throw new Exception(string.Format("java.lang.NoSuchMethodError: no member {0} in {1}", member, _className));
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
