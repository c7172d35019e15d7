// Stand-in for Xamarin.Forms.Platform.Android (Forms.Init, FormsAppCompatActivity and the platform
// that shows the app's pages) and ZXing.Net.Mobile.Forms.Android: Forms runs on the phone of
// StandIn.PhoneState, whose UI thread, clock and screen take the place of Android's.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Services;
using StandIn;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public static class Forms
    {
        static global::Android.Content.Context context;

        [Obsolete("Context is obsolete as of version 2.5. Please use a local context instead.")]
        public static global::Android.Content.Context Context => context;

        public static void Init(global::Android.Content.Context activity, global::Android.OS.Bundle bundle)
        {
            context = activity;
            Device.PlatformServices = new Platform.Android.PhonePlatformServices();
            Device.Info = new Platform.Android.PhoneDeviceInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, Platform.Android.PhoneSystemResources>();
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : global::Android.App.Activity
    {
        public static int TabLayoutResource { get; set; }
        public static int ToolbarResource { get; set; }

        protected void LoadApplication(Application application) => PhonePlatform.Current = new PhonePlatform(application);
    }

    /// <summary>
    /// Shows Application.MainPage, answers Page.DisplayAlert with a phone dialog and ends each shown
    /// WebView's first navigation: loaded while the phone's network is on (no page is fetched, there
    /// being no web here), failed while it is off.
    /// </summary>
    sealed class PhonePlatform
    {
        internal static PhonePlatform Current;

        readonly Application application;
        readonly ConditionalWeakTable<WebView, object> navigated = new ConditionalWeakTable<WebView, object>();
        Page shown;

        public PhonePlatform(Application application)
        {
            this.application = application;
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, alert) =>
            {
                var buttons = new[] { alert.Accept, alert.Cancel }.Where(b => b != null).ToList();
                PhoneState.ShowDialog(new PhoneDialog(alert.Title, alert.Message, buttons,
                    i => alert.SetResult(alert.Accept != null && i == 0)));
            });
            application.PropertyChanged += OnApplicationChanged;
            Show(application.MainPage);
            application.SendStart();
        }

        public void Detach()
        {
            MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
            application.PropertyChanged -= OnApplicationChanged;
            if (Current == this)
                Current = null;
        }

        void OnApplicationChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != nameof(Application.MainPage))
                return;
            if (PhoneState.Ui.IsCurrent)
                Show(application.MainPage);
            else
                PhoneState.Ui.Post(() => Show(application.MainPage));
        }

        void Show(Page page)
        {
            if (page == shown)
                return;
            shown?.SendDisappearing();
            shown = page;
            if (page == null)
                return;
            page.IsPlatformEnabled = true;
            page.SendAppearing();
        }

        /// <summary>Raises Navigated once on each WebView now on screen.</summary>
        internal void NavigateNewWebViews()
        {
            try
            {
                var roots = new Element[] { shown }.Concat(PopupNavigation.Instance.PopupStack).Where(r => r != null);
                foreach (var web in roots.SelectMany(Visible).OfType<WebView>().ToList())
                {
                    if (navigated.TryGetValue(web, out _))
                        continue;
                    navigated.Add(web, null);
                    string url = (web.Source as UrlWebViewSource)?.Url ?? (web.Source as HtmlWebViewSource)?.BaseUrl;
                    var result = PhoneState.NetworkOn ? WebNavigationResult.Success : WebNavigationResult.Failure;
                    PhoneState.Ui.Post(() => web.SendNavigated(
                        new WebNavigatedEventArgs(WebNavigationEvent.NewPage, web.Source, url, result)));
                }
            }
            catch (InvalidOperationException)
            {
            }
        }

        static IEnumerable<Element> Visible(Element element)
        {
            if (element is VisualElement visual && !visual.IsVisible)
                yield break;
            yield return element;
            foreach (var child in ((IElementController)element).LogicalChildren.ToList())
                foreach (var e in Visible(child))
                    yield return e;
        }
    }

    sealed class PhonePlatformServices : IPlatformServices
    {
        public bool IsInvokeRequired => PhoneState.Ui?.IsCurrent != true;

        public string RuntimePlatform => Device.Android;

        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => PhoneState.Ui?.Post(action);

        public void StartTimer(TimeSpan interval, Func<bool> callback) => PhoneState.StartTimer(interval, callback);

        public void OpenUriAction(Uri uri) => PhoneState.OpenUri(uri);

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        /// <summary>
        /// EnableTimer and DisableTimer do nothing, so animations driven by the Forms ticker never
        /// advance, unlike Android, where the ticker fires every frame.
        /// </summary>
        public Ticker CreateTicker() => new IdleTicker();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input)
        {
            using (var md5 = MD5.Create())
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));
        }

        /// <summary>
        /// Every NamedSize gives 14 here, unlike Android, where each named size maps to its own
        /// font size.
        /// </summary>
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => 14;

        public Color GetNamedColor(string name) => Color.Default;

        /// <summary>
        /// No native view is measured: every element reports a zero size.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(Size.Zero);

        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            using (var client = new HttpClient())
            {
                var response = await client.GetAsync(uri, cancellationToken);
                return response.IsSuccessStatusCode ? await response.Content.ReadAsStreamAsync() : null;
            }
        }

        /// <summary>
        /// This throws, unlike Android, which returns the app's isolated storage.
        /// </summary>
        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException("no isolated storage on this phone");

        /// <summary>
        /// Quitting only writes a line; the activity is not finished and the app keeps running.
        /// </summary>
        public void QuitApplication() => Console.Error.WriteLine("the app asked to quit");

        sealed class IdleTicker : Ticker
        {
            protected override void EnableTimer()
            {
            }

            protected override void DisableTimer()
            {
            }
        }
    }

    sealed class PhoneDeviceInfo : DeviceInfo
    {
        public override Size PixelScreenSize => new Size(1080, 1920);

        public override Size ScaledScreenSize => new Size(360, 640);

        public override double ScalingFactor => 3;
    }

    sealed class PhoneSystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }
}

namespace ZXing.Net.Mobile.Forms.Android
{
    public static class Platform
    {
        public static void Init()
        {
        }
    }

    public static class PermissionsHandler
    {
        /// <summary>
        /// The permission results are ignored, so nothing waiting on a ZXing permission request is
        /// told of the outcome.
        /// </summary>
        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, global::Android.Content.PM.Permission[] grantResults)
        {
        }
    }
}
