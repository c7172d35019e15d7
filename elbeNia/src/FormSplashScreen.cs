/*
 * Shows the logo and a spinner while OnAppearing decides the first real page. Currency symbols are
 * loaded first, whatever follows. A stored token then leads to a user-info request. Only a user
 * that comes back with a host other than 1028 goes on to the payment check, region update and
 * session lookup. A found session opens FormActiveCharging, while no session or an unreachable
 * server opens FormScanQR; every other case falls through to FormSignIn.
 */
using Xamarin.Forms;

namespace elbeNia
{
    /// <summary>
    /// First page: loads the currency symbols, then resumes a saved sign-in the way FormSignIn
    /// completes one, or opens FormSignIn.
    /// </summary>
    class FormSplashScreen : ContentPage
    {
        public FormSplashScreen()
        {
            AbsoluteLayout formLayout = new AbsoluteLayout
            {
                BackgroundColor = Color.White,
                Padding = 2
            };

            Image logo = new Image
            {
                Source = "logo.png"
            };
            AbsoluteLayout.SetLayoutBounds(logo, new Rectangle(0.5, 0.3, 0.5, 0.3));
            AbsoluteLayout.SetLayoutFlags(logo, AbsoluteLayoutFlags.All);
            formLayout.Children.Add(logo);

            ActivityIndicator loadingIndicator = new ActivityIndicator
            {
                Color = new Color(0.36, 0.437, 0.835, 1),
                IsRunning = true
            };
            AbsoluteLayout.SetLayoutBounds(loadingIndicator, new Rectangle(0.5, 0.7, 0.15, 0.15));
            AbsoluteLayout.SetLayoutFlags(loadingIndicator, AbsoluteLayoutFlags.All);
            formLayout.Children.Add(loadingIndicator);

            Content = formLayout;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // Its bool result is ignored; a failure leaves App.curSymbols as it was.
            await EoRestController.getCurrencySymbols();

            if (StorageManager.checkKey("token"))
            {
                App.userInfo = await EoRestController.getUserInfo();
                // As in FormSignIn, accounts of host 1028 are not signed in.
                if (App.userInfo != null && App.userInfo.host != "1028")
                {
                    await Utility.CheckUserPayMethods(Navigation);
                    await EoRestController.updateRegion(Utility.GetLanguageCode());
                    EoSession mySesh = await EoRestController.mySession();

                    // A null session, meaning the server could not be reached, is treated like no
                    // session at all.
                    if (mySesh == null || mySesh.type == "SESSION404")
                    {
                        Application.Current.MainPage = new FormScanQR();
                        Utility.initialCheckPayMethod(false);
                        Utility.pushRegister();
                    }
                    else
                    {
                        Application.Current.MainPage = new FormActiveCharging(mySesh);
                    }
                    // Skips the FormSignIn fallback below.
                    return;
                }
            }
            Application.Current.MainPage = new FormSignIn();
        }
    }
}
