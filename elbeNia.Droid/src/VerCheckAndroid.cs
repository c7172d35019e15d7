/*
 * Supplies device and app details to shared code through DependencyService: the installed app's
 * version name, the SDK level string, the manufacturer and the model.
 */
using Android.Content.PM;
using Android.OS;
[assembly: Xamarin.Forms.Dependency(typeof(elbeNia.Droid.VerCheckAndroid))]

namespace elbeNia.Droid
{
	public class VerCheckAndroid : IVersionChecker
	{
		public VerCheckAndroid()
		{
		}

		public string getAppVersion()
		{
			var context = Xamarin.Forms.Forms.Context;
			return context.PackageManager.GetPackageInfo(context.PackageName, 0).VersionName;
		}

		public string getOSVersion()
		{
			// Sdk is the API level as a string, such as "28", not the release name.
			return Build.VERSION.Sdk;
		}

		public string getMake()
		{
			return Build.Manufacturer;
		}

		public string getModel()
		{
			return Build.Model;
		}
	}
}
