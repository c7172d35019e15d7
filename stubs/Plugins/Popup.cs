// Stand-in for Rg.Plugins.Popup (not served by NuGet): popup pages shown over the main page, kept
// on one stack. A pushed popup gets Appearing, a popped one Disappearing; the phone shows the stack
// above the main page.
using System.Collections.Generic;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Contracts;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : ContentPage
    {
        /// <summary>True when a tap on the background outside the popup closes it.</summary>
        protected virtual bool OnBackgroundClicked()
        {
            return true;
        }
    }
}

namespace Rg.Plugins.Popup.Contracts
{
    public interface IPopupNavigation
    {
        IReadOnlyList<PopupPage> PopupStack { get; }
        Task PushAsync(PopupPage page, bool animate = true);
        Task PopAsync(bool animate = true);
        Task PopAllAsync(bool animate = true);
    }
}

namespace Rg.Plugins.Popup.Services
{
    public static class PopupNavigation
    {
        public static IPopupNavigation Instance { get; } = new PopupStackNavigation();
    }

    class PopupStackNavigation : IPopupNavigation
    {
        readonly List<PopupPage> stack = new List<PopupPage>();

        public IReadOnlyList<PopupPage> PopupStack
        {
            get { lock (stack) return stack.ToArray(); }
        }

        /// <summary>
        /// The animate argument is ignored in this stub, so popups appear and disappear at once,
        /// while the real plugin animates them when animate is true.
        /// </summary>
        public Task PushAsync(PopupPage page, bool animate = true)
        {
            return OnMainThread(() =>
            {
                lock (stack) stack.Add(page);
                page.IsPlatformEnabled = true;
                page.SendAppearing();
            });
        }

        public Task PopAsync(bool animate = true)
        {
            return OnMainThread(() =>
            {
                PopupPage page;
                lock (stack)
                {
                    if (stack.Count == 0)
                        throw new System.InvalidOperationException("No Page in PopupStack");
                    page = stack[stack.Count - 1];
                    stack.RemoveAt(stack.Count - 1);
                }
                page.SendDisappearing();
            });
        }

        public Task PopAllAsync(bool animate = true)
        {
            return OnMainThread(() =>
            {
                PopupPage[] pages;
                lock (stack)
                {
                    pages = stack.ToArray();
                    stack.Clear();
                }
                for (int i = pages.Length - 1; i >= 0; i--)
                    pages[i].SendDisappearing();
            });
        }

        /// <summary>Popups change on the UI thread, whichever thread asks for the change.</summary>
        static Task OnMainThread(System.Action change)
        {
            var done = new TaskCompletionSource<bool>();
            void Run()
            {
                try { change(); done.SetResult(true); }
                catch (System.Exception e) { done.SetException(e); }
            }
            if (Device.IsInvokeRequired)
                Device.BeginInvokeOnMainThread(Run);
            else
                Run();
            return done.Task;
        }
    }
}

namespace Rg.Plugins.Popup.Extensions
{
    public static class NavigationExtensions
    {
        public static Task PushPopupAsync(this INavigation sender, PopupPage page, bool animate = true)
        {
            return PopupNavigation.Instance.PushAsync(page, animate);
        }

        public static Task PopPopupAsync(this INavigation sender, bool animate = true)
        {
            return PopupNavigation.Instance.PopAsync(animate);
        }

        public static Task PopAllPopupAsync(this INavigation sender, bool animate = true)
        {
            return PopupNavigation.Instance.PopAllAsync(animate);
        }
    }
}
