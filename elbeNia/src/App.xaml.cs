using Xamarin.Forms;
using System.Collections.Generic;
using System.Net.Http;
using System;

namespace elbeNia
{
    /// <summary>
    /// Holds app-wide state that the pages and popups read and write directly.
    /// </summary>
    public class App : Application
	{
        public static int screenWidth;
        public static int screenHeight;

        public static string ralewayExLight;
        public static string ralewayLight;
        public static string ralewayMedium;
        public static string ralewayHeavy;

        public static bool acceptedTerms; //This will be written based on a POP UP.
        public static bool acceptedPP; //This will be written based on a POP UP.

        public static bool scanLast = false; //Whether to scan QR code on main activity page following navigation from deep links

        public static string savedEmail;

        public static FileImageSource standardButton;

        public static Image gradientStrip;

        /// <summary>
        /// Starts empty here so lookups work before any symbols are loaded.
        /// </summary>
        public static Dictionary<string, string> curSymbols; //Key = UK. Value = £. This is the JSON read from RestController currency symbols. Initialised in App incase it doesn't exist. 

        /// <summary>
        /// Cleared by PopupLoadingSpinner when it closes.
        /// </summary>
        public static bool loadingShowing;

        public static bool siteRefreshTimerRunning;

        public static Color eoBlue;

        public static HttpClient client;

        public static EoRestController.UserInfo userInfo;


        public App()
		{
            InitMaps();
            InitFonts();

            curSymbols = new Dictionary<string, string>();

            eoBlue = new Color(0.3, 0.55, 0.95);

            siteRefreshTimerRunning = false;

            // One shared client for the whole app; requests pass through HTTPInterceptor before
            // the platform handler.
            client = new HttpClient(new HTTPInterceptor(new HttpClientHandler()));
            // ELBENIA_API, when set, points the app at another server.
            client.BaseAddress = new Uri(Environment.GetEnvironmentVariable("ELBENIA_API") ?? "https://api.chargehost.example/");
            // The TimeSpan is built from milliseconds, so clientTimeout is a millisecond count.
            client.Timeout = new TimeSpan(0, 0, 0, 0, EoRestController.clientTimeout);

            standardButton = (FileImageSource)ImageSource.FromFile("button_frame.png");
            gradientStrip = new Image { Source = "gradient_strip.png", Aspect = Aspect.Fill };

            acceptedTerms = false;

            MainPage = new FormSplashScreen();
		}

        void InitFonts()
        {
            // The values are for iOS, then Android (file#family), then Windows Phone, which gets
            // null and falls back to the default font.
            ralewayExLight = Device.OnPlatform<String>("Raleway-ExtraLight", "Raleway-ExtraLight.ttf#Raleway-ExtraLight", null);
            ralewayLight = Device.OnPlatform<String>("Raleway-Light", "Raleway-Light.ttf#Raleway-Light", null);
            // ralewayHeavy is never set here, so it stays null.
            ralewayMedium = Device.OnPlatform<String>("Raleway-Medium", "Raleway-Medium.ttf#Raleway-Medium", null);
        }

        void InitMaps() //Plugin not currently used, using navigator instead. 
        {
        }

        protected override void OnSleep()
		{
            // Handle when your app sleeps
        }

		protected override void OnResume()
		{
            // Handle when your app resumes
        }
	}
}
