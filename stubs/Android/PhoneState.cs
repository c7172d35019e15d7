// Stand-in for the phone the Android head runs on: its UI thread (main looper), the clock that
// drives Device.StartTimer, dialogs and notifications on screen, opened links, the network switch,
// the storage folder and the app's uncaught errors. stubs/Phone drives it.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace StandIn
{
    public sealed class UiThread
    {
        readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        readonly Thread thread;
        int pending;

        internal UiThread(CultureInfo uiCulture)
        {
            thread = new Thread(Loop) { IsBackground = true, Name = "UI thread" };
            if (uiCulture != null)
                thread.CurrentUICulture = uiCulture;
            thread.Start();
        }

        public bool IsCurrent => Thread.CurrentThread == thread;

        public bool IsIdle => Volatile.Read(ref pending) == 0;

        /// <summary>Queues an action; what escapes it is recorded as an app error.</summary>
        public void Post(Action action)
        {
            Interlocked.Increment(ref pending);
            try { queue.Add(action); }
            catch (InvalidOperationException) { Interlocked.Decrement(ref pending); }
        }

        /// <summary>Runs a function on the UI thread and hands back its result or exception.</summary>
        public T Invoke<T>(Func<T> function, TimeSpan timeout)
        {
            if (IsCurrent)
                return function();
            T result = default;
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                Post(() =>
                {
                    try { result = function(); }
                    catch (Exception e) { error = e; }
                    finally { done.Set(); }
                });
                if (!done.Wait(timeout))
                    throw new TimeoutException("the UI thread did not answer in " + timeout.TotalSeconds + " s");
            }
            if (error != null)
                throw new TargetInvocationException(error);
            return result;
        }

        internal void Stop()
        {
            queue.CompleteAdding();
            if (!IsCurrent)
                thread.Join(TimeSpan.FromSeconds(5));
        }

        void Loop()
        {
            SynchronizationContext.SetSynchronizationContext(new UiContext(this));
            foreach (var action in queue.GetConsumingEnumerable())
            {
                try { action(); }
                catch (Exception e) { PhoneState.RecordError(e); }
                finally { Interlocked.Decrement(ref pending); }
            }
        }

        sealed class UiContext : SynchronizationContext
        {
            readonly UiThread ui;

            public UiContext(UiThread ui) { this.ui = ui; }

            public override void Post(SendOrPostCallback d, object state) => ui.Post(() => d(state));

            public override void Send(SendOrPostCallback d, object state) =>
                ui.Invoke(() => { d(state); return true; }, Timeout.InfiniteTimeSpan);

            public override SynchronizationContext CreateCopy() => this;
        }
    }

    public sealed class PhoneDialog
    {
        internal readonly Action<int> Answered;

        /// <summary>answered gets the index of the tapped button, or -1 when closed with back.</summary>
        public PhoneDialog(string title, string message, IEnumerable<string> buttons, Action<int> answered)
        {
            Title = title;
            Message = message;
            Buttons = buttons.ToArray();
            Answered = answered;
        }

        public string Title { get; }
        public string Message { get; }
        public IReadOnlyList<string> Buttons { get; }
    }

    public sealed class PhoneNotification
    {
        internal PhoneNotification(int id, string title, string text)
        {
            Id = id;
            Title = title;
            Text = text;
        }

        public int Id { get; }
        public string Title { get; }
        public string Text { get; }
    }

    public static class PhoneState
    {
        sealed class Timer
        {
            public TimeSpan Due, Interval;
            public long Order;
            public Func<bool> Callback;
        }

        static readonly object gate = new object();
        static readonly List<Timer> timers = new List<Timer>();
        static readonly List<PhoneDialog> dialogs = new List<PhoneDialog>();
        static readonly List<PhoneNotification> notifications = new List<PhoneNotification>();
        static readonly List<Uri> openedUris = new List<Uri>();
        static readonly List<string> appErrors = new List<string>();
        static long timerCount;
        static int requestsInFlight, backgroundWork;
        static volatile bool networkOn = true;

        static PhoneState()
        {
            DiagnosticListener.AllListeners.Subscribe(new HttpWatcher());
        }

        public static UiThread Ui { get; private set; }

        public static string StorageFolder { get; private set; } = Path.Combine(Path.GetTempPath(), "elbeNia-phone");

        /// <summary>Time on the phone's clock since power-on; it moves only through Advance.</summary>
        public static TimeSpan Now { get; private set; }

        public static bool NetworkOn
        {
            get => networkOn;
            set => networkOn = value;
        }

        public static int RequestsInFlight => Volatile.Read(ref requestsInFlight);

        public static Android.App.Activity LaunchedActivity { get; private set; }

        public static IReadOnlyList<PhoneDialog> Dialogs { get { lock (gate) return dialogs.ToArray(); } }

        public static IReadOnlyList<PhoneNotification> Notifications { get { lock (gate) return notifications.ToArray(); } }

        /// <summary>Every link the app opened since power-on, oldest first.</summary>
        public static IReadOnlyList<Uri> OpenedUris { get { lock (gate) return openedUris.ToArray(); } }

        /// <summary>Every error that escaped the app since power-on, oldest first.</summary>
        public static IReadOnlyList<string> AppErrors { get { lock (gate) return appErrors.ToArray(); } }

        /// <summary>Nothing queued on the UI thread or the thread pool, and no request or push in flight.</summary>
        public static bool IsIdle =>
            (Ui == null || Ui.IsIdle) && RequestsInFlight == 0 && Volatile.Read(ref backgroundWork) == 0 &&
            ThreadPool.PendingWorkItemCount == 0;

        public static void PowerOn(string storageFolder, CultureInfo uiCulture)
        {
            PowerOff();
            StorageFolder = storageFolder;
            Directory.CreateDirectory(Path.Combine(storageFolder, "sdcard"));
            Ui = new UiThread(uiCulture);
        }

        /// <summary>Stops the UI thread and clears timers, popups, dialogs and what the screen showed.</summary>
        public static void PowerOff()
        {
            var ui = Ui;
            if (ui != null)
            {
                try
                {
                    ui.Invoke(() =>
                    {
                        Xamarin.Forms.Platform.Android.PhonePlatform.Current?.Detach();
                        return Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAllAsync();
                    }, TimeSpan.FromSeconds(5));
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("power off: " + e.GetBaseException().Message);
                }
                ui.Stop();
            }
            Ui = null;
            LaunchedActivity = null;
            NetworkOn = true;
            lock (gate)
            {
                Now = TimeSpan.Zero;
                timers.Clear();
                dialogs.Clear();
                notifications.Clear();
                openedUris.Clear();
                appErrors.Clear();
            }
        }

        /// <summary>Creates the activity and calls its OnCreate on the UI thread, as Android does.</summary>
        public static Android.App.Activity Launch(Type activityType)
        {
            var activity = (Android.App.Activity)Activator.CreateInstance(activityType);
            LaunchedActivity = activity;
            Ui.Post(() => activity.OnCreate(new Android.OS.Bundle()));
            return activity;
        }

        /// <summary>
        /// The user leaves the app with Back: Android destroys the activity, while the process with
        /// its services and timers lives on.
        /// </summary>
        public static void CloseActivity()
        {
            var activity = LaunchedActivity;
            Ui.Post(() => activity.IsDestroyed = true);
        }

        /// <summary>A push message arrives for the app's Gcm service.</summary>
        public static Task DeliverPush(Android.Content.Intent intent) => Gcm.Client.GcmClient.Deliver(intent);

        /// <summary>Runs work off the UI thread; settling waits for it.</summary>
        public static Task RunInBackground(Action work)
        {
            Interlocked.Increment(ref backgroundWork);
            return Task.Run(() =>
            {
                try { work(); }
                catch (Exception e) { RecordError(e); }
                finally { Interlocked.Decrement(ref backgroundWork); }
            });
        }

        /// <summary>
        /// Waits until the UI thread, HTTP and background work have been idle for hold; false when
        /// still busy after cap.
        /// </summary>
        public static bool Settle(TimeSpan hold, TimeSpan cap)
        {
            var clock = Stopwatch.StartNew();
            TimeSpan? idleSince = null;
            while (clock.Elapsed < cap)
            {
                if (IsIdle)
                    Xamarin.Forms.Platform.Android.PhonePlatform.Current?.NavigateNewWebViews();
                if (!IsIdle)
                    idleSince = null;
                else if (idleSince == null)
                    idleSince = clock.Elapsed;
                else if (clock.Elapsed - idleSince >= hold)
                    return true;
                Thread.Sleep(10);
            }
            return false;
        }

        /// <summary>
        /// Moves the clock on: each timer due in the span fires in time order on the UI thread,
        /// with a short settle after each.
        /// </summary>
        public static void Advance(TimeSpan span)
        {
            var end = Now + span;
            while (true)
            {
                Timer next;
                lock (gate)
                {
                    next = timers.Where(t => t.Due <= end).OrderBy(t => t.Due).ThenBy(t => t.Order).FirstOrDefault();
                    if (next == null)
                        break;
                    timers.Remove(next);
                    Now = next.Due;
                }
                Ui?.Post(() =>
                {
                    if (!next.Callback())
                        return;
                    lock (gate)
                    {
                        next.Due += next.Interval > TimeSpan.Zero ? next.Interval : TimeSpan.FromMilliseconds(1);
                        timers.Add(next);
                    }
                });
                Settle(TimeSpan.FromMilliseconds(50), TimeSpan.FromSeconds(20));
            }
            lock (gate) Now = end;
        }

        internal static void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            lock (gate)
                timers.Add(new Timer { Due = Now + interval, Interval = interval, Callback = callback, Order = ++timerCount });
        }

        public static void ShowDialog(PhoneDialog dialog)
        {
            lock (gate) dialogs.Add(dialog);
        }

        public static void CloseDialog(PhoneDialog dialog)
        {
            lock (gate) dialogs.Remove(dialog);
        }

        /// <summary>Closes the dialog and runs its answer (button index, -1 for back) on the UI thread.</summary>
        public static void AnswerDialog(PhoneDialog dialog, int button)
        {
            CloseDialog(dialog);
            Ui.Post(() => dialog.Answered(button));
        }

        internal static void Notify(int id, string title, string text)
        {
            lock (gate)
            {
                int at = notifications.FindIndex(n => n.Id == id);
                var notification = new PhoneNotification(id, title, text);
                if (at < 0)
                    notifications.Add(notification);
                else
                    notifications[at] = notification;
            }
        }

        internal static void OpenUri(Uri uri)
        {
            lock (gate) openedUris.Add(uri);
        }

        internal static void RecordError(Exception error)
        {
            while ((error is TargetInvocationException || error is AggregateException) && error.InnerException != null)
                error = error.InnerException;
            Console.Error.WriteLine("app error: " + error);
            lock (gate) appErrors.Add(error.GetType().Name + ": " + error.Message);
        }

        /// <summary>
        /// Sees each HTTP request before it is sent: counts it while in flight and, with the
        /// network off, points it at a closed local port so it fails as an offline request does.
        /// </summary>
        sealed class HttpWatcher : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>
        {
            public void OnNext(DiagnosticListener listener)
            {
                if (listener.Name == "HttpHandlerDiagnosticListener")
                    listener.Subscribe(this);
            }

            public void OnNext(KeyValuePair<string, object> e)
            {
                if (e.Key == "System.Net.Http.Request")
                {
                    Interlocked.Increment(ref requestsInFlight);
                    if (!NetworkOn)
                    {
                        var request = (HttpRequestMessage)e.Value.GetType().GetProperty("Request").GetValue(e.Value);
                        request.RequestUri = new Uri("http://127.0.0.1:9/");
                    }
                }
                else if (e.Key == "System.Net.Http.Response")
                {
                    Interlocked.Decrement(ref requestsInFlight);
                }
            }

            public void OnCompleted() { }

            public void OnError(Exception error) { }
        }
    }
}
