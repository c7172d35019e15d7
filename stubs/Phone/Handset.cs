// Stand-in for the Android phone a person holds: launches the app's main activity on the
// StandIn.PhoneState phone, takes commands (tap, type, pick, scan, push, network, wait, ...) and
// shows the screen as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Activity = Android.App.Activity;
using ActivityAttribute = Android.App.ActivityAttribute;
using Android.Content;
using Rg.Plugins.Popup.Services;
using StandIn;
using Xamarin.Forms;
using ZXing;
using ZXing.Net.Mobile.Forms;
using ZXing.QrCode;

namespace Phone
{
    public sealed class Handset : IDisposable
    {
        static readonly CultureInfo MachineCulture = CultureInfo.CurrentUICulture;
        static readonly TimeSpan Hold = TimeSpan.FromMilliseconds(150), Cap = TimeSpan.FromSeconds(20);

        readonly string storageDir;
        CultureInfo culture;
        int errorMark, uriMark;
        bool settled = true;

        /// <summary>One numbered thing on screen: an element of the app, or a dialog's button.</summary>
        sealed class Target
        {
            public Element Element;
            public string Text;
            public bool Enabled;
            public PhoneDialog Dialog;
            public int Button;
        }

        public Handset(string storageDir, string language = null)
        {
            this.storageDir = Path.GetFullPath(storageDir);
            string appData = Path.Combine(this.storageDir, "appdata");
            Directory.CreateDirectory(appData);
            Directory.CreateDirectory(Path.Combine(this.storageDir, "sdcard"));
            System.Environment.SetEnvironmentVariable("XDG_DATA_HOME", appData);
            SetCulture(language);
        }

        /// <summary>Launches the app's main activity and returns the first screen.</summary>
        public string Start()
        {
            PhoneState.PowerOn(storageDir, culture);
            errorMark = uriMark = 0;
            Type launcher = FindLauncher();
            if (launcher == null)
                return "no activity with [Activity(MainLauncher = true)] found";
            PhoneState.Launch(launcher);
            settled = PhoneState.Settle(Hold, Cap);
            return Screen();
        }

        /// <summary>Runs one command, lets the phone settle and returns the screen.</summary>
        public string Do(string command)
        {
            if (PhoneState.Ui == null)
                return "the phone is off: Start it first";
            if (command.Trim() == "quit")
            {
                Dispose();
                return "the phone is off";
            }
            errorMark = PhoneState.AppErrors.Count;
            uriMark = PhoneState.OpenedUris.Count;
            string said;
            try
            {
                said = Run(command.Trim());
            }
            catch (Exception e)
            {
                said = command.Trim().Split(' ')[0] + ": " + e.GetBaseException().Message;
            }
            settled = PhoneState.Settle(Hold, Cap);
            string screen = Screen();
            return said == null ? screen : said + "\n" + screen;
        }

        public string Screen()
        {
            List<Target> targets;
            return Render(out targets);
        }

        public void Dispose() => PhoneState.PowerOff();

        string Run(string command)
        {
            string verb = command.Split(' ')[0].ToLowerInvariant();
            string rest = command.Length > verb.Length ? command.Substring(verb.Length + 1) : "";
            switch (verb)
            {
                case "show":
                    return null;
                case "tap":
                    return Tap(rest.Trim());
                case "type":
                    return TypeInto(rest);
                case "pick":
                    return Pick(rest);
                case "scan":
                    return Scan(rest.Trim());
                case "push":
                    return Push(rest.Trim());
                case "network":
                    if (rest.Trim() != "on" && rest.Trim() != "off")
                        return "network: say on or off";
                    PhoneState.NetworkOn = rest.Trim() == "on";
                    return null;
                case "language":
                    if (rest.Trim().Length == 0)
                        return "language: say a language code";
                    SetCulture(rest.Trim());
                    PhoneState.Ui.Post(() => Thread.CurrentThread.CurrentUICulture = culture);
                    return null;
                case "close":
                    PhoneState.CloseActivity();
                    return null;
                case "back":
                    var dialog = PhoneState.Dialogs.LastOrDefault();
                    if (dialog == null)
                        return "back: no dialog to close";
                    PhoneState.AnswerDialog(dialog, -1);
                    return null;
                case "wait":
                    double seconds;
                    if (!double.TryParse(rest.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) || seconds < 0)
                        return "wait: say how many seconds";
                    PhoneState.Advance(TimeSpan.FromSeconds(seconds));
                    return null;
                default:
                    return "unknown command: " + command;
            }
        }

        string Tap(string what)
        {
            var target = Find(what);
            if (target == null)
                return "tap: nothing numbered is " + what;
            if (target.Dialog != null)
            {
                PhoneState.AnswerDialog(target.Dialog, target.Button);
                return null;
            }
            if (!target.Enabled)
                return "tap: " + target.Text + " is disabled";
            if (target.Element is Entry || target.Element is Picker)
                return "tap: that is " + (target.Element is Entry ? "an entry: use type N TEXT" : "a picker: use pick N ITEM");
            var element = target.Element;
            PhoneState.Ui.Post(() =>
            {
                if (element is Button button)
                    button.SendClicked();
                foreach (var tap in ((View)element).GestureRecognizers.OfType<TapGestureRecognizer>().ToList())
                    tap.SendTapped((View)element);
            });
            return null;
        }

        string TypeInto(string rest)
        {
            int space = rest.IndexOf(' ');
            string number = space < 0 ? rest : rest.Substring(0, space);
            string text = space < 0 ? "" : rest.Substring(space + 1);
            var entry = Numbered(number)?.Element as Entry;
            if (entry == null)
                return "type: no entry numbered " + number;
            if (!entry.IsEnabled)
                return "type: entry " + number + " is disabled";
            PhoneState.Ui.Post(() => entry.Text = text);
            return null;
        }

        string Pick(string rest)
        {
            int space = rest.IndexOf(' ');
            string number = space < 0 ? rest : rest.Substring(0, space);
            string item = space < 0 ? "" : rest.Substring(space + 1).Trim();
            var picker = Numbered(number)?.Element as Picker;
            if (picker == null)
                return "pick: no picker numbered " + number;
            int index = picker.Items.ToList().FindIndex(i => string.Equals(i, item, StringComparison.OrdinalIgnoreCase));
            if (index < 0)
                return "pick: no item '" + item + "' (items: " + string.Join(", ", picker.Items.Take(20)) + (picker.Items.Count > 20 ? ", …" : "") + ")";
            // Only SelectedIndex changes here. On a real phone the picker first opens its list as
            // a dialog and the choice is made there, so the picker's focus events come before the
            // selection.
            PhoneState.Ui.Post(() => picker.SelectedIndex = index);
            return null;
        }

        string Scan(string text)
        {
            if (text.Length == 0)
                return "scan: say what the code holds";
            var camera = Layers().Reverse().SelectMany(Visible).OfType<ZXingScannerView>().FirstOrDefault();
            if (camera == null)
                return "scan: no camera on screen";
            // The scanner gets a generated 300×300 grayscale QR image, handed straight to Analyze,
            // instead of a camera picture. Light, focus and framing therefore never stop a read
            // the way they can on a real phone.
            var matrix = new QRCodeWriter().encode(text, BarcodeFormat.QR_CODE, 300, 300);
            var pixels = new byte[matrix.Width * matrix.Height];
            for (int y = 0; y < matrix.Height; y++)
                for (int x = 0; x < matrix.Width; x++)
                    pixels[y * matrix.Width + x] = matrix[x, y] ? (byte)0 : (byte)255;
            var frame = new RGBLuminanceSource(pixels, matrix.Width, matrix.Height, RGBLuminanceSource.BitmapFormat.Gray8);
            bool taken = false;
            PhoneState.RunInBackground(() => taken = camera.Analyze(frame)).Wait(Cap);
            return taken ? null : "scan: the camera did not take the code (" + (camera.IsScanning ? "nothing read" : "camera off") + ")";
        }

        /// <summary>
        /// push key=value key="quoted value" key ...: an unquoted value takes the words after it up
        /// to the next key=value; a bare key elsewhere is a null extra.
        /// </summary>
        string Push(string rest)
        {
            var extras = new List<KeyValuePair<string, string>>();
            int open = -1, at = 0;
            while (at < rest.Length)
            {
                if (rest[at] == ' ')
                {
                    at++;
                    continue;
                }
                int space = rest.IndexOf(' ', at);
                space = space < 0 ? rest.Length : space;
                string word = rest.Substring(at, space - at);
                int equals = word.IndexOf('=');
                if (equals < 0)
                {
                    if (open >= 0)
                        extras[open] = new KeyValuePair<string, string>(extras[open].Key, extras[open].Value + " " + word);
                    else
                        extras.Add(new KeyValuePair<string, string>(word, null));
                    at = space;
                    continue;
                }
                string value;
                at += equals + 1;
                if (at < rest.Length && rest[at] == '"')
                {
                    int close = rest.IndexOf('"', at + 1);
                    if (close < 0)
                        return "push: a quote is not closed";
                    value = rest.Substring(at + 1, close - at - 1);
                    at = close + 1;
                    open = -1;
                }
                else
                {
                    value = word.Substring(equals + 1);
                    at = space;
                    open = extras.Count;
                }
                extras.Add(new KeyValuePair<string, string>(word.Substring(0, equals), value));
            }
            var intent = new Intent();
            foreach (var extra in extras)
                intent.PutExtra(extra.Key, extra.Value);
            PhoneState.DeliverPush(intent).Wait(Cap);
            return null;
        }

        Target Find(string what)
        {
            var target = Numbered(what);
            if (target != null)
                return target;
            List<Target> targets;
            Render(out targets);
            return targets.FirstOrDefault(t => string.Equals(t.Text, what, StringComparison.OrdinalIgnoreCase));
        }

        Target Numbered(string number)
        {
            int n;
            if (!int.TryParse(number, out n))
                return null;
            List<Target> targets;
            Render(out targets);
            return n >= 1 && n <= targets.Count ? targets[n - 1] : null;
        }

        /// <summary>null gives back the machine's own language.</summary>
        void SetCulture(string language)
        {
            culture = language == null ? null : CultureInfo.GetCultureInfo(language);
            CultureInfo.DefaultThreadCurrentUICulture = culture;
            CultureInfo.CurrentUICulture = culture ?? MachineCulture;
        }

        static Type FindLauncher()
        {
            string stub = typeof(ActivityAttribute).Assembly.GetName().Name;
            foreach (string file in Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
            {
                try
                {
                    var assembly = Assembly.Load(AssemblyName.GetAssemblyName(file));
                    if (!assembly.GetReferencedAssemblies().Any(r => r.Name == stub))
                        continue;
                    var launcher = assembly.GetTypes().FirstOrDefault(t =>
                        typeof(Activity).IsAssignableFrom(t) && t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
                    if (launcher != null)
                        return launcher;
                }
                catch (Exception e) when (e is BadImageFormatException || e is FileLoadException || e is FileNotFoundException || e is ReflectionTypeLoadException)
                {
                }
            }
            return null;
        }

        /// <summary>Once the activity is destroyed, none of the app's pages is on screen.</summary>
        static bool Closed => PhoneState.LaunchedActivity?.IsDestroyed == true;

        static IEnumerable<Page> Layers()
        {
            if (Closed)
                yield break;
            var page = Application.Current?.MainPage;
            if (page != null)
                yield return page;
            foreach (var popup in PopupNavigation.Instance.PopupStack)
                yield return popup;
        }

        static IEnumerable<Element> Visible(Element element)
        {
            if (element is VisualElement visual && !visual.IsVisible)
                yield break;
            yield return element;
            foreach (var child in Children(element))
                foreach (var e in Visible(child))
                    yield return e;
        }

        static IEnumerable<Element> Children(Element element)
        {
            switch (element)
            {
                case ContentPage page: return page.Content == null ? new Element[0] : new Element[] { page.Content };
                case Layout<View> layout: return layout.Children.ToList();
                case ContentView view: return view.Content == null ? new Element[0] : new Element[] { view.Content };
                case ScrollView scroll: return scroll.Content == null ? new Element[0] : new Element[] { scroll.Content };
                default: return ((IElementController)element).LogicalChildren.ToList();
            }
        }

        string Render(out List<Target> targets)
        {
            var lines = new List<string>();
            var found = new List<Target>();
            try
            {
                if (PhoneState.Ui != null)
                    PhoneState.Ui.Invoke(() => { Draw(lines, found); return true; }, TimeSpan.FromSeconds(5));
                else
                    Draw(lines, found);
            }
            catch (TimeoutException)
            {
                lines.Clear();
                found.Clear();
                lines.Add("(the UI thread is busy)");
                Draw(lines, found);
            }
            targets = found;
            return string.Join("\n", lines);
        }

        void Draw(List<string> lines, List<Target> targets)
        {
            if (!settled)
                lines.Add("(still busy after " + Cap.TotalSeconds + " s)");
            foreach (var n in PhoneState.Notifications)
                lines.Add("notification: " + n.Title + " | " + n.Text);
            foreach (string error in PhoneState.AppErrors.Skip(errorMark))
                lines.Add("!! app error: " + OneLine(error));
            foreach (var uri in PhoneState.OpenedUris.Skip(uriMark))
                lines.Add("opened: " + uri);

            var dialogs = PhoneState.Dialogs;
            var popups = Closed ? new Rg.Plugins.Popup.Pages.PopupPage[0] : PopupNavigation.Instance.PopupStack;
            var page = Closed ? null : Application.Current?.MainPage;
            lines.Add("== " + (Closed ? "(app closed)" : page == null ? "(no page)" : page.GetType().Name) + " ==");
            if (page != null)
                Walk(page, dialogs.Count == 0 && popups.Count == 0, true, lines, targets);
            for (int i = 0; i < popups.Count; i++)
            {
                lines.Add("== popup " + popups[i].GetType().Name + " ==");
                Walk(popups[i], dialogs.Count == 0 && i == popups.Count - 1, true, lines, targets);
            }
            for (int i = 0; i < dialogs.Count; i++)
            {
                var dialog = dialogs[i];
                lines.Add("== dialog ==");
                if (!string.IsNullOrEmpty(dialog.Title))
                    lines.Add(OneLine(dialog.Title));
                if (!string.IsNullOrEmpty(dialog.Message))
                    lines.Add(OneLine(dialog.Message));
                for (int b = 0; b < dialog.Buttons.Count; b++)
                {
                    string text = "<" + dialog.Buttons[b] + ">";
                    if (i == dialogs.Count - 1)
                    {
                        targets.Add(new Target { Text = dialog.Buttons[b], Enabled = true, Dialog = dialog, Button = b });
                        text = "[" + targets.Count + "] " + text;
                    }
                    lines.Add(text);
                }
            }
        }

        static void Walk(Element element, bool numbered, bool enabled, List<string> lines, List<Target> targets)
        {
            if (element is VisualElement visual)
            {
                if (!visual.IsVisible)
                    return;
                enabled &= visual.IsEnabled;
            }
            bool tappable = element is View view && view.GestureRecognizers.OfType<TapGestureRecognizer>().Any();
            string shown = null, name = null;
            bool input = tappable;
            switch (element)
            {
                case Label label:
                    name = OneLine(label.Text ?? label.FormattedText?.ToString());
                    shown = name.Length > 0 ? name : tappable ? "(tap area)" : null;
                    break;
                case Button button:
                    name = !string.IsNullOrEmpty(button.Text) ? button.Text : FileOf(button.ImageSource);
                    shown = "<" + name + ">";
                    input = true;
                    break;
                case Entry entry:
                    name = entry.Placeholder;
                    string text = entry.Text ?? "";
                    shown = "[" + name + ": " + (entry.IsPassword ? new string('•', text.Length) : text) + "]";
                    input = true;
                    break;
                case Picker picker:
                    name = picker.Title;
                    int at = picker.SelectedIndex;
                    shown = "{" + name + "}: " + (at >= 0 && at < picker.Items.Count ? picker.Items[at] : "-") + " (" + picker.Items.Count + " items)";
                    input = true;
                    break;
                case Image image when tappable:
                    name = FileOf(image.Source);
                    shown = "(" + name + ")";
                    break;
                case ActivityIndicator busy when busy.IsRunning:
                    shown = "(busy)";
                    break;
                case WebView web:
                    shown = "web: " + ((web.Source as UrlWebViewSource)?.Url ?? (web.Source as HtmlWebViewSource)?.BaseUrl ?? "");
                    break;
                case ZXingScannerView camera:
                    shown = "camera: " + (camera.IsScanning ? "scanning" : "off");
                    break;
                case Layout _ when tappable:
                    shown = "(tap area)";
                    break;
            }
            if (shown != null)
            {
                if (input && !enabled)
                    shown += " (disabled)";
                if (input && numbered)
                {
                    targets.Add(new Target { Element = element, Text = name, Enabled = enabled });
                    shown = "[" + targets.Count + "] " + shown;
                }
                lines.Add(shown);
            }
            foreach (var child in Children(element))
                Walk(child, numbered, enabled, lines, targets);
        }

        static string FileOf(ImageSource source) =>
            source is FileImageSource file ? file.File : source is UriImageSource uri ? uri.Uri?.ToString() : "image";

        static string OneLine(string text) => (text ?? "").Replace("\r\n", " ").Replace('\n', ' ').Replace('\r', ' ');
    }
}
