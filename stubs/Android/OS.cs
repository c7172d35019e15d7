// Stand-in for Mono.Android's system classes (Android.OS, Android.Net, Android.Util,
// Android.Graphics, Android.Media) and the Java.Lang / Java.IO / Java.Net classes the Android head
// uses; network and storage come from StandIn.PhoneState.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using StandIn;
using SystemProcess = System.Diagnostics.Process;

namespace Android.OS
{
    public class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public ICollection<string> KeySet() => values.Keys;

        public Java.Lang.Object Get(string key) =>
            values.TryGetValue(key, out var value) && value != null ? new Java.Lang.String(value) : null;

        public string GetString(string key) => values.TryGetValue(key, out var value) ? value : null;

        public void PutString(string key, string value) => values[key] = value;
    }

    public static class Build
    {
        /// <summary>
        /// Fixed values: real Android reports the maker, model and API level of the device it runs
        /// on.
        /// </summary>
        public static string Manufacturer => "StandIn";
        public static string Model => "Text Phone";

        public static class VERSION
        {
            public static string Sdk => "28";
        }
    }

    public enum WakeLockFlags
    {
        Partial = 1
    }

    public class PowerManager : Java.Lang.Object
    {
        /// <summary>
        /// The context is ignored and each call gives a new manager; NewWakeLock ignores its flags
        /// and tag as well.
        /// </summary>
        public static PowerManager FromContext(Android.Content.Context context) => new PowerManager();

        public WakeLock NewWakeLock(WakeLockFlags levelAndFlags, string tag) => new WakeLock();

        public class WakeLock : Java.Lang.Object
        {
            /// <summary>
            /// Only counts acquires and releases: unlike a real wake lock, acquiring keeps no CPU
            /// awake.
            /// </summary>
            int held;

            public void Acquire() => held++;

            public void Release()
            {
                if (held == 0)
                    throw new Java.Lang.RuntimeException("WakeLock under-locked");
                held--;
            }
        }
    }

    public static class Environment
    {
        public static Java.IO.File ExternalStorageDirectory => new Java.IO.File(Path.Combine(PhoneState.StorageFolder, "sdcard"));
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        readonly string value;

        Uri(string value)
        {
            this.value = value;
        }

        /// <summary>
        /// The string is kept as given and not parsed, so any text is accepted and only ToString
        /// gives it back.
        /// </summary>
        public static Uri Parse(string uriString) => new Uri(uriString);

        public override string ToString() => value;
    }

    public class ConnectivityManager : Java.Lang.Object
    {
        public NetworkInfo ActiveNetworkInfo => PhoneState.NetworkOn ? new NetworkInfo() : null;
    }

    public class NetworkInfo : Java.Lang.Object
    {
        public bool IsConnected => PhoneState.NetworkOn;
    }
}

namespace Android.Util
{
    public class DisplayMetrics : Java.Lang.Object
    {
        /// <summary>
        /// Fixed size, whereas real metrics come from the display.
        /// </summary>
        public int WidthPixels => 1080;
        public int HeightPixels => 1920;
    }

    public static class Log
    {
        public static void Verbose(string tag, string msg) => Write("V", tag, msg);
        public static void Info(string tag, string msg) => Write("I", tag, msg);
        public static void Warn(string tag, string msg) => Write("W", tag, msg);
        public static void Error(string tag, string msg) => Write("E", tag, msg);

        /// <summary>
        /// Lines go to standard error, not to logcat.
        /// </summary>
        static void Write(string level, string tag, string msg) => Console.Error.WriteLine(level + "/" + tag + ": " + msg);
    }
}

namespace Android.Graphics
{
    public struct Color
    {
        readonly int argb;

        public Color(int argb)
        {
            this.argb = argb;
        }

        public static Color Blue => new Color(unchecked((int)0xFF0000FF));

        public static implicit operator int(Color color) => color.argb;
    }
}

namespace Android.Media
{
    public enum RingtoneType
    {
        Notification = 2
    }

    public static class RingtoneManager
    {
        /// <summary>
        /// The type is ignored: every type gives the notification sound's URI.
        /// </summary>
        public static Android.Net.Uri GetDefaultUri(RingtoneType type) =>
            Android.Net.Uri.Parse("content://settings/system/notification_sound");
    }
}

namespace Java.Lang
{
    public class Object
    {
    }

    public interface ICharSequence
    {
    }

    public sealed class String : Object, ICharSequence
    {
        readonly string value;

        public String(string value)
        {
            this.value = value;
        }

        public override string ToString() => value;
    }

    public class Throwable : System.Exception
    {
        public Throwable(string message = null) : base(message)
        {
        }

        public void PrintStackTrace() => Console.Error.WriteLine(this);
    }

    public class Exception : Throwable
    {
        public Exception(string message = null) : base(message)
        {
        }
    }

    public class RuntimeException : Exception
    {
        public RuntimeException(string message = null) : base(message)
        {
        }
    }

    public class InterruptedException : Exception
    {
    }

    public class Runtime : Object
    {
        public static Runtime GetRuntime() => new Runtime();

        /// <summary>Starts the program named by the first word with the other words as arguments.</summary>
        public Process Exec(string command)
        {
            // Splits on spaces only, whereas Java splits on any whitespace; an empty command
            // throws IndexOutOfRangeException here, where Java throws IllegalArgumentException.
            string[] words = command.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            var start = new System.Diagnostics.ProcessStartInfo(words[0], words.Skip(1))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            try
            {
                var process = SystemProcess.Start(start);
                // Output and errors are read and dropped, so unlike Java's Process none of the
                // program's streams can be read.
                process.OutputDataReceived += (s, e) => { };
                process.ErrorDataReceived += (s, e) => { };
                process.BeginOutputReadLine();
                process.BeginErrorReadLine();
                return new Process(process);
            }
            catch (Win32Exception e)
            {
                throw new Java.IO.IOException("Cannot run program \"" + words[0] + "\": error=" + e.NativeErrorCode + ", " + e.Message);
            }
        }
    }

    public class Process : Object
    {
        readonly SystemProcess process;

        internal Process(SystemProcess process)
        {
            this.process = process;
        }

        public int WaitFor()
        {
            process.WaitForExit();
            return process.ExitCode;
        }

        /// <summary>Ends the program if it still runs and closes its streams.</summary>
        public void Destroy()
        {
            if (!process.HasExited)
                process.Kill();
            process.Dispose();
        }
    }
}

namespace Java.IO
{
    public class IOException : Java.Lang.Exception
    {
        public IOException(string message = null) : base(message)
        {
        }
    }

    public class File : Java.Lang.Object
    {
        readonly string path;

        public File(string path)
        {
            this.path = path;
        }

        public static string Separator => "/";

        public override string ToString() => path;
    }
}

namespace Java.Net
{
    public class MalformedURLException : Java.IO.IOException
    {
    }
}
