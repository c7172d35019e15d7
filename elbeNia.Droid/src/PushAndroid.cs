/*
 * Registers the device for push notifications and shows incoming ones. Shared code calls register
 * with an email, which becomes the only entry in the static PushService.tags, and then starts GCM
 * registration. GCM answers in PushService.OnRegistered, which clears the device's earlier hub
 * registrations and registers it with the notification hub under those tags, so tags must be
 * filled before that answer arrives. PushReceiver routes GCM broadcasts to PushService, whose
 * OnMessage turns a message and title into a system notification plus an in-app dialog. Failures
 * in that path are written to pushError.txt rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Gcm.Client;
using Android.OS;

using Android.Telephony;
using Android.Content;
using Android.App;

using Android.Runtime;
using Android.Util;
using WindowsAzure.Messaging;
using Newtonsoft.Json.Linq;
[assembly: Xamarin.Forms.Dependency(typeof(elbeNia.Droid.PushAndroid))]

namespace elbeNia.Droid
{
	public class PushAndroid : IPushRegister
	{
		public PushAndroid()
		{
		}

		/// <summary>
		/// Must run after MainActivity.OnCreate, because every GCM call here uses
		/// MainActivity.instance as its context.
		/// </summary>
		public void register(string email)
		{
			try
			{
				// Only the signed-in user's address is kept, so an earlier user's pushes stop.
				PushService.tags.Clear();
				PushService.tags.Add(email);
				// Check to ensure everything's set up right
				GcmClient.CheckDevice(MainActivity.instance);
				GcmClient.CheckManifest(MainActivity.instance);

				// Register for push notifications
				System.Diagnostics.Debug.WriteLine("Registering...");
				// Registration completes asynchronously. The result arrives later in
				// PushService.OnRegistered, which reads tags at that point.
				GcmClient.Register(MainActivity.instance, PushReceiver.SENDER_IDS);
			}
			catch (Java.Net.MalformedURLException)
			{
				MainActivity.ShowDialog("There was an error creating the client. Verify the URL.", "Error");
			}
			catch (Exception e)
			{
				// Any other failure is shown to the user as a dialog carrying the exception
				// message.
				MainActivity.ShowDialog(e.Message, "Error");
			}
		}
	}

	/// <summary>
	/// The SEND permission restricts who may deliver these broadcasts. The three filters cover
	/// incoming messages, registration results and retries.
	/// </summary>
	[BroadcastReceiver(Permission = "com.google.android.c2dm.permission.SEND")]
	[IntentFilter(new string[] { "com.google.android.c2dm.intent.RECEIVE" }, Categories = new string[] { "@PACKAGE_NAME@" })]
	[IntentFilter(new string[] { "com.google.android.c2dm.intent.REGISTRATION" }, Categories = new string[] { "@PACKAGE_NAME@" })]
	[IntentFilter(new string[] { "com.google.android.gcm.intent.RETRY" }, Categories = new string[] { "@PACKAGE_NAME@" })]
	public class PushReceiver : GcmBroadcastReceiverBase<PushService>
	{
		public const string TAG = "MyBroadcastReceiver-GCM";

		// Passed to GcmClient.Register and holds the single configured sender ID.
		public static string[] SENDER_IDS = new string[] { CONFIG.SENDER_ID };
	}

	/// <summary>
	/// Values read when PushService is constructed and when OnRegistered creates the
	/// NotificationHub.
	/// </summary>
	public static class CONFIG
	{
		// Get this from the google developer dashboard
		public static string SENDER_ID = "<gcm-sender-id>";


		// Azure Portal, in your Notification hub under Access Policies. 
		public static string CONNECTION_STRING = "Endpoint=sb://notification-namespace.example/;SharedAccessKeyName=DefaultListenSharedAccessSignature;SharedAccessKey=<shared-access-key>";

		// Azure Portal, under your Notification Hub Name
		public static string HUB_NAME = "elbeNia-notification-hub";

	}

	[Service] //Must use the service tag
	public class PushService : GcmServiceBase
	{
		/// <summary>
		/// Set by OnRegistered and stays null until a GCM registration arrives.
		/// </summary>
		public static string RegistrationID { get; private set; }
		private NotificationHub Hub { get; set; }

		/// <summary>
		/// The base class receives the sender ID it listens for.
		/// </summary>
		public PushService() : base(CONFIG.SENDER_ID)
		{
			Log.Info(PushReceiver.TAG, "PushHandlerService() constructor");
		}

		protected override void OnRegistered(Context context, string registrationId)
		{
			RegistrationID = registrationId;

			// A new hub client is created on every registration callback.
			Hub = new NotificationHub(CONFIG.HUB_NAME, CONFIG.CONNECTION_STRING, context);
			try
			{
				// Removing earlier registrations first leaves only the new tag set. If this fails,
				// the error is logged and registration still goes ahead.
				Hub.UnregisterAll(registrationId);
			}
			catch (Exception ex)
			{
				Log.Error(PushReceiver.TAG, ex.Message);
			}

			try
			{
				// Uses whatever tags hold at this moment; an empty list passes no tags.
				Hub.Register(registrationId, tags.ToArray());
			}
			catch (Exception ex)
			{
				Log.Error(PushReceiver.TAG, ex.Message);
			}
		}


		/// <summary>
		/// Shared between PushAndroid.register, which replaces its contents, and OnRegistered,
		/// which reads them; it is static so both sides see the same list.
		/// </summary>
		public static List<string> tags = new List<string>();

		protected override void OnMessage(Context context, Intent intent)
		{
			// Acquire a Wake Lock
			PowerManager.WakeLock _WakeLock = PowerManager.FromContext(context).NewWakeLock(WakeLockFlags.Partial, "GCM Broadcast Reciever Tag");

			try
			{
				Log.Info(PushReceiver.TAG, "GCM Message Received!");

				// Held for the whole of the handling so the CPU stays awake; the finally block
				// releases it.
				_WakeLock.Acquire();

				StringBuilder strBuilder = new StringBuilder();
				if (intent != null && intent.Extras != null)
				{
					foreach (var key in intent.Extras.KeySet())
					{
						strBuilder.AppendLine(key + "=" + intent.Extras.Get(key).ToString());
					}
				}

				// Only the message and title extras are shown. A null or empty message produces no
				// notification.
				var msg = intent.Extras.GetString("message");
				var title = intent.Extras.GetString("title");

				if (!string.IsNullOrEmpty(msg))
				{
					createNotification(title, msg);
				}
			}
			catch (Exception e)
			{
				// Failures are written to pushError.txt through UtilityAndroid instead of
				// propagating out of the service.
				new UtilityAndroid().createFile("OnMessage - " + e.Message + ". " + e.StackTrace, "pushError.txt");
			}
			finally
			{
				// Release the wake lock
				_WakeLock.Release();
			}

		}

		/// <summary>
		/// Posts a system notification and then also shows an in-app dialog with the same text.
		/// </summary>
		void createNotification(string title, string desc)
		{
			try
			{
				var notificationManager = GetSystemService(Android.Content.Context.NotificationService) as NotificationManager;
				// Tapping the notification opens MainActivity.
				var uiIntent = new Intent(this, typeof(MainActivity));

				var builder = new global::Android.App.Notification.Builder(this);
				// BigTextStyle lets a long description expand, with the same text used as summary
				// and collapsed content.
				builder.SetStyle(new Notification.BigTextStyle(builder)
					.SetBigContentTitle(title)
					.BigText(desc)
					.SetSummaryText(desc))
					.SetContentTitle(title)
					.SetContentText(desc)
					.SetSmallIcon(17301647);
				Notification notification = builder.Build();

				// These fields are set after Build, directly on the Notification object.
				notification.Color = (int)global::Android.Graphics.Color.Blue;
				notification.LedARGB = (int)global::Android.Graphics.Color.Blue;
				notification.TickerText = new Java.Lang.String(title);
				notification.Sound = Android.Media.RingtoneManager.GetDefaultUri(Android.Media.RingtoneType.Notification);
				// AutoCancel removes the notification once it is tapped.
				notification.Flags = NotificationFlags.AutoCancel;
				notification.ContentIntent = PendingIntent.GetActivity(this, 0, uiIntent, 0);


				// The fixed ID 1 means each new notification replaces the previous one instead of
				// stacking.
				notificationManager.Notify(1, notification);

				dialogNotify(title, desc);

			}
			catch (Exception ex)
			{
				new UtilityAndroid().createFile("createNotification - " + ex.Message + ". " + ex.StackTrace, "pushError.txt");
			}
		}

		/// <summary>
		/// Posted to the UI thread because this runs on the service thread; needs
		/// MainActivity.instance to be set. An activity destroyed by then shows no dialog.
		/// </summary>
		protected void dialogNotify(string title, string message)
		{
			try
			{
				// If instance is null, this call throws, and the exception is logged to
				// pushError.txt.
				MainActivity.instance.RunOnUiThread(() =>
				{
					if (MainActivity.instance.IsDestroyed)
					{
						return;
					}
					Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(MainActivity.instance);
					Android.App.AlertDialog alertD = alert.Create();
					alertD.SetTitle(title);
					alertD.SetButton("Ok", (s, ee) =>
					{
						alertD.Dismiss();
					});
					alertD.SetMessage(message);
					alertD.Show();
				});
			}
			catch (Exception ex)
			{
				new UtilityAndroid().createFile("dialogNotify - " + ex.Message + ". " + ex.StackTrace, "pushError.txt");
			}
		}

		protected override void OnUnRegistered(Context context, string registrationId)
		{
			Log.Verbose(PushReceiver.TAG, "GCM Unregistered: " + registrationId);


			// Unregistering is surfaced to the user as both a notification and a dialog.
			createNotification("GCM Unregistered...", "The device has been unregistered!");
		}

		protected override bool OnRecoverableError(Context context, string errorId)
		{
			Log.Warn(PushReceiver.TAG, "Recoverable Error: " + errorId);

			// Returns the base class's decision on whether to retry.
			return base.OnRecoverableError(context, errorId);
		}

		protected override void OnError(Context context, string errorId)
		{
			// Errors here are only logged, with no notification shown.
			Log.Error(PushReceiver.TAG, "GCM Error: " + errorId);
		}
	}
}
