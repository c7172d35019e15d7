/*
 * Reports whether the device is online to shared code, which finds it through the Xamarin.Forms
 * Dependency attribute. It first runs one ping to a public address, and a zero exit code counts as
 * online. If the ping fails or throws, it falls back to asking ConnectivityManager whether an
 * active network is connected.
 */
using System;
using Android.Content;
using Android.Net;
using Java.Lang;
[assembly: Xamarin.Forms.Dependency(typeof(elbeNia.Droid.ConnectionChecker))]

namespace elbeNia.Droid
{
	public class ConnectionChecker : IConnectionChecker
	{
		public ConnectionChecker()
		{
		}

		public bool checkConnection()
		{
			Java.Lang.Runtime runtime = Java.Lang.Runtime.GetRuntime();
			Java.Lang.Process ping = null;
			try
			{
				ping = runtime.Exec("/system/bin/ping -c 1 8.8.8.8");
				// WaitFor blocks the caller until ping exits. A nonzero exit code falls through to
				// the network check below.
				if (ping.WaitFor() == 0)
				{
					return true;
				}
			}
			catch (Java.IO.IOException ex)
			{
				ex.PrintStackTrace();
			}
			catch (Java.Lang.InterruptedException ex)
			{
				ex.PrintStackTrace();
			}
			catch (Java.Lang.Exception x)
			{
				x.PrintStackTrace();
			}
			finally
			{
				// Ends the process and closes its streams.
				ping?.Destroy();
			}
			Context context = global::Android.App.Application.Context;
			// check wifi/data connection
			try
			{
				// ActiveNetworkInfo is null when no network is active, hence the null check.
				NetworkInfo activeNetworkInfo = ((ConnectivityManager)context.GetSystemService(Context.ConnectivityService)).ActiveNetworkInfo;
				if (activeNetworkInfo != null && activeNetworkInfo.IsConnected)
				{
					return true;
				}
				return false;
			}
			catch (Java.Lang.Exception)
			{
				return false;
			}
		}
	}
}
