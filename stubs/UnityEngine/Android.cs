// Stand-in for UnityEngine.AndroidJavaClass and AndroidJavaObject, and for the phone's activity
// behind them (its ad, billing, analytics and share services). The activity answers the way the
// phone does, by a message to the object named GameBridge in the next frame: a video is always
// watched, except that no video is loaded ("2") while the environment variable VIDEO_NOT_LOADED
// is 1; billing always answers unpaid, a share always succeeds. Banners, interstitials and
// analytics events are only logged in Activity.calls.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public void CallStatic(string methodName, params object[] args)
        {
            Activity.Call(methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return (T)Activity.Call(methodName, args);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        readonly string className;

        public AndroidJavaClass(string className)
        {
            this.className = className;
        }

        public T GetStatic<T>(string fieldName)
        {
            object value = className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" ? new AndroidJavaObject() : null;
            return (T)value;
        }
    }

    public static class Activity
    {
        public static readonly List<string> calls = new List<string>();

        internal static object Call(string method, object[] args)
        {
            calls.Add(method + (args.Length > 0 ? " " + string.Join(" ", args) : string.Empty));
            Debug.Log("activity: " + calls[calls.Count - 1]);
            switch (method)
            {
                case "ShowVedioAd":
                    Answer("VedioComplete", System.Environment.GetEnvironmentVariable("VIDEO_NOT_LOADED") == "1" ? "2" : "1");
                    break;
                case "PayForItem":
                    Answer("PayFailed", args[0]);
                    break;
                case "FBShare":
                    Answer("ShareSuccess", null);
                    break;
                case "getLanguage":
                    return CultureInfo.CurrentUICulture.Name;
            }
            return null;
        }

        static void Answer(string method, object value)
        {
            Engine.Post(delegate
            {
                GameObject bridge = GameObject.Find("GameBridge");
                if (bridge != null)
                {
                    Engine.Send(bridge, method, value);
                }
            });
        }
    }
}
