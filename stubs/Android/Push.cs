// Stand-in for Gcm.Client (Google Cloud Messaging for Xamarin) and WindowsAzure.Messaging
// (Azure Notification Hubs): registering and incoming push messages reach the app's Gcm service on
// a background thread; the hub keeps its registrations in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using StandIn;

namespace Gcm.Client
{
    public static class GcmClient
    {
        /// <summary>Like GCM's for one app install, the phone's registration id stays the same.</summary>
        static readonly string registrationId = "APA91b" + Guid.NewGuid().ToString("N");

        /// <summary>
        /// Checks nothing, unlike the real client, which throws when the device or manifest lacks
        /// what GCM needs; CheckManifest below is empty too.
        /// </summary>
        public static void CheckDevice(Context context)
        {
        }

        public static void CheckManifest(Context context)
        {
        }

        public static void Register(Context context, params string[] senderIds)
        {
            // The sender ids are ignored and nothing is sent: the app's service gets OnRegistered
            // with this run's fixed id on a background thread.
            var service = CreateService();
            PhoneState.RunInBackground(() => service.OnRegistered(context, registrationId));
        }

        internal static Task Deliver(Intent intent)
        {
            var service = CreateService();
            return PhoneState.RunInBackground(() => service.OnMessage(Application.Context, intent));
        }

        /// <summary>The app's service is the type argument of its GcmBroadcastReceiverBase receiver.</summary>
        static GcmServiceBase CreateService()
        {
            string stub = typeof(GcmClient).Assembly.GetName().Name;
            Type service = AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => a.GetReferencedAssemblies().Any(r => r.Name == stub))
                .SelectMany(LoadableTypes)
                .Select(ReceiverService)
                .FirstOrDefault(t => t != null);
            if (service == null)
                throw new InvalidOperationException("no GcmBroadcastReceiverBase<T> receiver in the app");
            return (GcmServiceBase)Activator.CreateInstance(service);
        }

        static IEnumerable<Type> LoadableTypes(Assembly assembly)
        {
            try { return assembly.GetTypes(); }
            catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
        }

        static Type ReceiverService(Type type)
        {
            for (var b = type.BaseType; b != null; b = b.BaseType)
                if (b.IsGenericType && b.GetGenericTypeDefinition() == typeof(GcmBroadcastReceiverBase<>))
                    return b.GetGenericArguments()[0];
            return null;
        }
    }

    public abstract class GcmBroadcastReceiverBase<TService> : BroadcastReceiver where TService : GcmServiceBase
    {
    }

    public abstract class GcmServiceBase : Service
    {
        protected GcmServiceBase(params string[] senderIds)
        {
        }

        protected internal abstract void OnRegistered(Context context, string registrationId);

        protected internal abstract void OnUnRegistered(Context context, string registrationId);

        protected internal abstract void OnMessage(Context context, Intent intent);

        protected internal abstract void OnError(Context context, string errorId);

        protected internal virtual bool OnRecoverableError(Context context, string errorId) => true;
    }
}

namespace WindowsAzure.Messaging
{
    public class NotificationHub : Java.Lang.Object
    {
        /// <summary>
        /// Registrations live in one static list shared by every hub and kept only in memory; the
        /// constructor's path, connection string and context are ignored.
        /// </summary>
        static readonly List<KeyValuePair<string, string[]>> registrations = new List<KeyValuePair<string, string[]>>();

        public NotificationHub(string notificationHubPath, string connectionString, Context context)
        {
        }

        /// <summary>Registration id → tags, in the order registered.</summary>
        public static IReadOnlyList<KeyValuePair<string, string[]>> Registrations
        {
            get { lock (registrations) return registrations.ToArray(); }
        }

        public void UnregisterAll(string registrationId)
        {
            Online();
            lock (registrations) registrations.RemoveAll(r => r.Key == registrationId);
        }

        public void Register(string registrationId, params string[] tags)
        {
            Online();
            lock (registrations) registrations.Add(new KeyValuePair<string, string[]>(registrationId, tags));
        }

        static void Online()
        {
            if (!PhoneState.NetworkOn)
                throw new Java.IO.IOException("Unable to resolve host: no network");
        }
    }
}
