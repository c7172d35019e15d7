/*
 * Starts the Android app. The launcher activity stores itself in a static field, records the
 * screen size and initialises Forms, ZXing scanning, Stripe and certificate pinning before loading
 * the shared App. Other classes reach the activity through instance to show dialogs and to
 * register for push.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Xamarin.Forms;
using ZXing.Net.Mobile.Forms;
using ZXing.Net.Mobile.Forms.Android;
using Stripe;
using Xamarin.Android.Net;

namespace elbeNia.Droid
{
	[Activity(Label = "EO App", Icon = "@drawable/icon", Theme = "@style/MainTheme", MainLauncher = true, 
			  ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation,
			  ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustPan)]
	public class MainActivity : global::Xamarin.Forms.Platform.Android.FormsAppCompatActivity
	{
		public static MainActivity instance;

		protected override void OnCreate(Bundle bundle)
		{
			// Set first so static helpers such as ShowDialog and the push service can reach the
			// activity. It keeps pointing at the most recently created activity.
			instance = this;
			// Both layouts must be assigned before base.OnCreate, which uses them when building
			// the Forms chrome.
			TabLayoutResource = Resource.Layout.Tabbar;
			ToolbarResource = Resource.Layout.Toolbar;

			base.OnCreate(bundle);

			App.screenWidth = Resources.DisplayMetrics.WidthPixels;
			App.screenHeight = Resources.DisplayMetrics.HeightPixels;
			global::Xamarin.Forms.Forms.Init(this, bundle);
			ZXing.Net.Mobile.Forms.Android.Platform.Init();
			stripeInit();
			// Runs before LoadApplication so the pinned validation is in place before App code
			// opens any connection.
			CertificateValidator.SetUp();
			LoadApplication(new App());
		}

		public static void ShowDialog(string message, string title)
		{
			// Builds on instance, so it requires OnCreate to have run first.
			var alertDialog = new Android.App.AlertDialog.Builder(instance);
			alertDialog.SetMessage(message);
			alertDialog.SetTitle(title);
			alertDialog.Create().Show();
		}

		public static MainActivity CurrentActivity
		{
			get
			{
				return instance;
			}
		}

		public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
		{
			// Hands permission results to PermissionsHandler.
			PermissionsHandler.OnRequestPermissionsResult(requestCode, permissions, grantResults);
		}

		public static void stripeInit()
		{
			StripeConfiguration.SetApiKey("<stripe-publishable-key>");
			// AndroidClientHandler sends Stripe requests through the native Android HTTP stack.
			StripeConfiguration.HttpMessageHandler = new AndroidClientHandler();
		}
	}
}
