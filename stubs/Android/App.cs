// Stand-in for Mono.Android's app, content and package classes (Android.App, Android.Content,
// Android.Content.PM, Android.Views): activities, services, dialogs and notifications land on
// StandIn.PhoneState.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.Content.PM;
using Android.Net;
using Android.OS;
using Android.Views;
using StandIn;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public SoftInput WindowSoftInputMode { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class BroadcastReceiverAttribute : Attribute
    {
        public string Permission { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions)
        {
            Actions = actions;
        }

        public string[] Actions { get; }
        public string[] Categories { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute
    {
    }

    public class Activity : ContextWrapper
    {
        /// <summary>True once Android has destroyed the activity; the app's process lives on.</summary>
        public bool IsDestroyed { get; internal set; }

        protected internal virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
        }

        public void RunOnUiThread(Action action)
        {
            var ui = PhoneState.Ui;
            if (ui?.IsCurrent == true)
                action();
            else
                ui?.Post(action);
        }
    }

    public class Application : ContextWrapper
    {
        public static Context Context { get; } = new Application();
    }

    public class Service : ContextWrapper
    {
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which)
        {
            Which = which;
        }

        public int Which { get; }
    }

    public class AlertDialog : Java.Lang.Object
    {
        readonly List<KeyValuePair<string, EventHandler<DialogClickEventArgs>>> buttons =
            new List<KeyValuePair<string, EventHandler<DialogClickEventArgs>>>();
        string title, message;
        Context context;
        PhoneDialog shown;

        AlertDialog()
        {
        }

        public void SetTitle(string title) => this.title = title;

        public void SetMessage(string message) => this.message = message;

        public void SetButton(string text, EventHandler<DialogClickEventArgs> handler) =>
            buttons.Add(new KeyValuePair<string, EventHandler<DialogClickEventArgs>>(text, handler));

        /// <summary>A destroyed activity has no window left to show the dialog in.</summary>
        public void Show()
        {
            if (context is Activity activity && activity.IsDestroyed)
                throw new Android.Views.WindowManagerBadTokenException("Unable to add window -- token null is not valid; is your activity running?");
            shown = new PhoneDialog(title, message, buttons.Select(b => b.Key), i =>
            {
                if (i >= 0)
                    buttons[i].Value?.Invoke(this, new DialogClickEventArgs(-1 - i));
            });
            PhoneState.ShowDialog(shown);
        }

        public void Dismiss()
        {
            if (shown != null)
                PhoneState.CloseDialog(shown);
        }

        public class Builder : Java.Lang.Object
        {
            string title, message;
            readonly Context context;

            public Builder(Context context)
            {
                this.context = context;
            }

            public Builder SetTitle(string title)
            {
                this.title = title;
                return this;
            }

            public Builder SetMessage(string message)
            {
                this.message = message;
                return this;
            }

            public AlertDialog Create() => new AlertDialog { title = title, message = message, context = context };
        }
    }

    [Flags]
    public enum NotificationFlags
    {
        AutoCancel = 16
    }

    public class Notification : Java.Lang.Object
    {
        internal string Title, Text;

        public int Color { get; set; }
        public int LedARGB { get; set; }
        public Java.Lang.ICharSequence TickerText { get; set; }
        public Android.Net.Uri Sound { get; set; }
        public NotificationFlags Flags { get; set; }
        public PendingIntent ContentIntent { get; set; }

        public class Builder : Java.Lang.Object
        {
            string contentTitle, contentText;
            Style style;

            public Builder(Context context)
            {
            }

            public Builder SetStyle(Style style)
            {
                this.style = style;
                return this;
            }

            public Builder SetContentTitle(string title)
            {
                contentTitle = title;
                return this;
            }

            public Builder SetContentText(string text)
            {
                contentText = text;
                return this;
            }

            public Builder SetSmallIcon(int icon) => this;

            public Notification Build()
            {
                var big = style as BigTextStyle;
                // The big-text title and text replace the content ones here. Android shows them
                // only when the notification is expanded, and the content title and text
                // otherwise.
                return new Notification { Title = big?.Title ?? contentTitle, Text = big?.Text ?? contentText };
            }
        }

        public abstract class Style : Java.Lang.Object
        {
        }

        public class BigTextStyle : Style
        {
            internal string Title, Text;

            public BigTextStyle(Builder builder)
            {
            }

            public BigTextStyle SetBigContentTitle(string title)
            {
                Title = title;
                return this;
            }

            public BigTextStyle BigText(string text)
            {
                Text = text;
                return this;
            }

            public BigTextStyle SetSummaryText(string text) => this;
        }
    }

    public class NotificationManager : Java.Lang.Object
    {
        public void Notify(int id, Notification notification) => PhoneState.Notify(id, notification.Title, notification.Text);
    }

    public class PendingIntent : Java.Lang.Object
    {
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, int flags) => new PendingIntent();
    }
}

namespace Android.Content
{
    public class Context : Java.Lang.Object
    {
        public const string ConnectivityService = "connectivity";
        public const string NotificationService = "notification";
        public const string PowerService = "power";

        public Java.Lang.Object GetSystemService(string name)
        {
            switch (name)
            {
                case ConnectivityService: return new ConnectivityManager();
                case NotificationService: return new Android.App.NotificationManager();
                case PowerService: return new PowerManager();
                default: return null;
            }
        }

        public PackageManager PackageManager { get; } = new PackageManager();

        public string PackageName => PackageManager.LauncherAssembly.GetName().Name.ToLowerInvariant();

        public Android.Content.Res.Resources Resources { get; } = new Android.Content.Res.Resources();
    }

    public class ContextWrapper : Context
    {
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
    }

    public class Intent : Java.Lang.Object
    {
        public Intent()
        {
        }

        /// <summary>
        /// The target class is ignored in this stub. On Android this constructor makes an explicit
        /// intent for that component.
        /// </summary>
        public Intent(Context packageContext, Type type)
        {
        }

        public Bundle Extras { get; private set; }

        public Intent PutExtra(string name, string value)
        {
            (Extras = Extras ?? new Bundle()).PutString(name, value);
            return this;
        }
    }
}

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        public Android.Util.DisplayMetrics DisplayMetrics { get; } = new Android.Util.DisplayMetrics();
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges
    {
        Orientation = 128,
        ScreenSize = 1024
    }

    public enum ScreenOrientation
    {
        Portrait = 1
    }

    public enum Permission
    {
        Denied = -1,
        Granted = 0
    }

    public class PackageInfo : Java.Lang.Object
    {
        public string VersionName { get; internal set; }
    }

    public class PackageManager : Java.Lang.Object
    {
        internal static Assembly LauncherAssembly =>
            PhoneState.LaunchedActivity?.GetType().Assembly ?? Assembly.GetEntryAssembly() ?? typeof(PackageManager).Assembly;

        /// <summary>
        /// packageName and flags are ignored, so any name gives the launcher's version. Android
        /// throws PackageManager.NameNotFoundException for a package that is not installed.
        /// </summary>
        public PackageInfo GetPackageInfo(string packageName, int flags) =>
            new PackageInfo { VersionName = LauncherAssembly.GetName().Version.ToString(3) };
    }
}

namespace Android.Views
{
    [Flags]
    public enum SoftInput
    {
        AdjustPan = 32
    }

    public class WindowManagerBadTokenException : Java.Lang.RuntimeException
    {
        public WindowManagerBadTokenException(string message) : base(message)
        {
        }
    }
}

namespace Android.Widget
{
    public static class Toast
    {
    }
}

namespace Android.Runtime
{
    public static class JNIEnv
    {
    }
}

namespace Android.Telephony
{
    public static class TelephonyManager
    {
    }
}
