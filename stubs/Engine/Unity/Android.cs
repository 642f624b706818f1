// Stand-in for the phone's Java side reached through AndroidJavaClass/AndroidJavaObject: intents
// (action, type, extras), choosers, Uri.parse, the activity that starts them (printed) and the
// package manager's list of installed packages (none unless a test installs one).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        /// <summary>Packages installed on the phone stand-in.</summary>
        public static List<string> InstalledPackages = new List<string>();

        protected readonly string className;
        readonly Dictionary<string, object> fields = new Dictionary<string, object>();
        readonly List<object> items = new List<object>();

        /// <summary>
        /// The constructor arguments are ignored and no Java object is made; Unity passes them to
        /// the matching Java constructor.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        /// <summary>
        /// Only fields that this stub set itself can be read, and any other name throws
        /// KeyNotFoundException; Unity reads the real Java field.
        /// </summary>
        public T Get<T>(string fieldName) { return (T)fields[fieldName]; }

        public T GetStatic<T>(string fieldName)
        {
            switch (className + "." + fieldName)
            {
                case "android.content.Intent.ACTION_SEND": return (T)(object)"android.intent.action.SEND";
                case "android.content.Intent.EXTRA_SUBJECT": return (T)(object)"android.intent.extra.SUBJECT";
                case "android.content.Intent.EXTRA_TEXT": return (T)(object)"android.intent.extra.TEXT";
                case "android.content.Intent.EXTRA_STREAM": return (T)(object)"android.intent.extra.STREAM";
                case "com.unity3d.player.UnityPlayer.currentActivity": return (T)(object)new AndroidJavaObject("android.app.Activity");
            }
            throw new Exception("java.lang.NoSuchFieldError: " + className + "." + fieldName);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            switch (className + "." + methodName)
            {
                case "android.net.Uri.parse":
                    AndroidJavaObject uri = new AndroidJavaObject("android.net.Uri");
                    uri.fields["uri"] = args[0];
                    return (T)(object)uri;
                case "android.content.Intent.createChooser":
                    AndroidJavaObject chooser = new AndroidJavaObject("android.content.Intent");
                    chooser.fields["action"] = "android.intent.action.CHOOSER";
                    chooser.fields["android.intent.extra.INTENT"] = args[0];
                    chooser.fields["android.intent.extra.TITLE"] = args[1];
                    return (T)(object)chooser;
            }
            throw new Exception("java.lang.NoSuchMethodError: " + className + "." + methodName);
        }

        public void Call(string methodName, params object[] args) { Call<object>(methodName, args); }

        public T Call<T>(string methodName, params object[] args)
        {
            switch (className + "." + methodName)
            {
                case "android.content.Intent.setAction":
                    fields["action"] = args[0];
                    return (T)(object)this;
                case "android.content.Intent.setType":
                    fields["type"] = args[0];
                    return (T)(object)this;
                case "android.content.Intent.putExtra":
                    fields[(string)args[0]] = args[1];
                    return (T)(object)this;
                // The intent is only written to the log, so nothing opens; on Unity, Android
                // starts the activity or shows the chooser.
                case "android.app.Activity.startActivity":
                    StandIn.Log.Add("intent", args[0].ToString());
                    return default(T);
                case "android.app.Activity.getPackageManager":
                    return (T)(object)new AndroidJavaObject("android.content.pm.PackageManager");
                case "android.content.pm.PackageManager.getInstalledPackages":
                    AndroidJavaObject list = new AndroidJavaObject("java.util.List");
                    foreach (string package in InstalledPackages)
                    {
                        AndroidJavaObject info = new AndroidJavaObject("android.content.pm.PackageInfo");
                        info.fields["packageName"] = package;
                        list.items.Add(info);
                    }
                    return (T)(object)list;
                case "java.util.List.size":
                    return (T)(object)items.Count;
                case "java.util.List.get":
                    return (T)items[(int)args[0]];
            }
            throw new Exception("java.lang.NoSuchMethodError: " + className + "." + methodName);
        }

        public override string ToString()
        {
            if (fields.ContainsKey("uri"))
                return (string)fields["uri"];
            return className.Split('.').Last() + "{" + string.Join(", ", fields.Select(f => f.Key.Replace("android.intent.", "") + "=" + f.Value)) + "}";
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
