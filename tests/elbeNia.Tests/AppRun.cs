using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Loader;
using System.Text.RegularExpressions;
using ChargeHost;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace elbeNia.Tests
{
    /// <summary>
    /// One run of the app as a user has it: the stand-in server on a free port of 127.0.0.1, and the
    /// phone started against it through ELBENIA_API. Each phone start loads the app afresh, as a new
    /// process would, so no static state passes from one start to the next.
    /// </summary>
    sealed class AppRun : IDisposable
    {
        public readonly StringWriter HostConsole = new StringWriter();
        public Server Host;
        public readonly string Storage = Path.Combine(Path.GetTempPath(), "elbeNia-tests", Guid.NewGuid().ToString("N"));
        public string Screen;
        object phone;
        PhoneProcess process;

        public AppRun(string language = "en")
        {
            Host = new Server(Path.Combine(AppContext.BaseDirectory, "data.json"), TextWriter.Synchronized(HostConsole));
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Host.Start(port);
            Environment.SetEnvironmentVariable("ELBENIA_API", Host.BaseAddress);
            Start(language);
        }

        /// <summary>A new server on the same port: everything it held in memory, tokens too, is gone.</summary>
        public void RestartHost()
        {
            int port = Host.Port;
            Host.Stop();
            Host = new Server(Path.Combine(AppContext.BaseDirectory, "data.json"), TextWriter.Synchronized(HostConsole));
            Host.Start(port);
        }

        /// <summary>Starts the app on the phone, keeping the phone's storage.</summary>
        public string Start(string language = "en")
        {
            Stop();
            process = new PhoneProcess();
            Type handset = process.LoadFromAssemblyName(new AssemblyName("Phone")).GetType("Phone.Handset");
            phone = Activator.CreateInstance(handset, Storage, language);
            return Screen = (string)handset.GetMethod("Start").Invoke(phone, null);
        }

        public string Do(params string[] commands)
        {
            foreach (string command in commands)
            {
                Screen = (string)phone.GetType().GetMethod("Do").Invoke(phone, new object[] { command });
                Assert.DoesNotContain("!! app error", Screen);
            }
            return Screen;
        }

        /// <summary>The number the screen gives the entry or picker showing this placeholder or title.</summary>
        public int Number(string label)
        {
            Match match = Regex.Match(Screen, @"\[(\d+)\] [\[{]" + Regex.Escape(label) + @"[:}]");
            Assert.True(match.Success, label + " not on screen:\n" + Screen);
            return int.Parse(match.Groups[1].Value);
        }

        public string Type(string placeholder, string text)
        {
            return Do("type " + Number(placeholder) + " " + text);
        }

        public string SignIn(string email, string password = "Secret123")
        {
            Type("Driver Email", email);
            Type("Password", password);
            return Do("tap Sign In");
        }

        /// <summary>The tags of each push registration that the phone's hub holds.</summary>
        public string[][] PushTags()
        {
            Type hub = process.LoadFromAssemblyName(new AssemblyName("Android")).GetType("WindowsAzure.Messaging.NotificationHub");
            return ((IEnumerable<KeyValuePair<string, string[]>>)hub.GetProperty("Registrations").GetValue(null)).Select(r => r.Value).ToArray();
        }

        /// <summary>The last link the server mailed.</summary>
        public string MailedLink()
        {
            return Regex.Matches(HostConsole.ToString(), @"http://\S+").Last().Value;
        }

        void Stop()
        {
            if (phone != null)
            {
                ((IDisposable)phone).Dispose();
                phone = null;
            }
        }

        public void Dispose()
        {
            Stop();
            Host.Stop();
            Environment.SetEnvironmentVariable("ELBENIA_API", null);
            try { Directory.Delete(Storage, true); } catch (IOException) { }
        }

        /// <summary>Loads the phone, the app and Xamarin.Forms apart from every earlier start.</summary>
        sealed class PhoneProcess : AssemblyLoadContext
        {
            protected override Assembly Load(AssemblyName name)
            {
                string path = Path.Combine(AppContext.BaseDirectory, name.Name + ".dll");
                return File.Exists(path) && name.Name != "ChargeHost" ? LoadFromAssemblyPath(path) : null;
            }
        }
    }
}
