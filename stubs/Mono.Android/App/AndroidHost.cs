// Stand-in for the Android OS itself (not served here): the host that creates the Application and runs activities and services in-process.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.Content;
using Android.Locations;
using Android.Media;
using Android.OS;
using Android.Runtime;

namespace Android.App
{
    public static class AndroidHost
    {
        private static readonly List<Activity> _activities = new List<Activity>();
        private static readonly List<Intent> _startedIntents = new List<Intent>();
        private static readonly Dictionary<Type, Service> _services = new Dictionary<Type, Service>();
        private static readonly Dictionary<string, Java.Lang.Object> _systemServices = new Dictionary<string, Java.Lang.Object>();
        private static Application _application;
        private static int _startId;

        // The running Application (a plain one until a host creates the app's own).
        public static Application Application
        {
            get
            {
                if (_application == null)
                {
                    // The fallback Application is created here without OnCreate being called,
                    // unlike Android, which creates the app's Application and calls its onCreate
                    // before any activity or service runs.
                    Interlocked.CompareExchange(ref _application, new Application(), null);
                }

                return _application;
            }
        }

        // The running app's package: the assembly of its Application class.
        public static string PackageName => Application.GetType().Assembly.GetName().Name;

        public static Activity CurrentActivity
        {
            get
            {
                lock (_activities)
                {
                    return _activities.LastOrDefault();
                }
            }
        }

        public static IList<Activity> Activities
        {
            get
            {
                lock (_activities)
                {
                    return _activities.ToList();
                }
            }
        }

        // Every intent given to StartActivity, including those for system screens that nothing here runs.
        public static IList<Intent> StartedIntents
        {
            get
            {
                lock (_startedIntents)
                {
                    return _startedIntents.ToList();
                }
            }
        }

        public static IList<Service> RunningServices
        {
            get
            {
                lock (_services)
                {
                    return _services.Values.ToList();
                }
            }
        }

        // Creates the assembly's [Application] class (or a plain Application) and calls its OnCreate.
        public static Application CreateApplication(Assembly assembly)
        {
            var type = assembly.GetTypes().FirstOrDefault(t => t.IsDefined(typeof(ApplicationAttribute), false));
            return CreateApplication(type ?? typeof(Application));
        }

        public static Application CreateApplication(Type applicationType)
        {
            // A phone always has a locale (the environment's, else en-US) and a pictures folder (inside the data folder).
            if (CultureInfo.CurrentCulture.Name.Length == 0)
            {
                CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = new CultureInfo("en-US");
                CultureInfo.CurrentCulture.ClearCachedData();
            }

            var data = Environment.GetEnvironmentVariable("VALVADEX_DATA_DIR");
            Environment.SetEnvironmentVariable("XDG_PICTURES_DIR", Directory.CreateDirectory(Path.Combine(string.IsNullOrEmpty(data) ? ".valvadex-data" : data, "Pictures")).FullName);
            var withHandle = applicationType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
                new[] { typeof(IntPtr), typeof(JniHandleOwnership) }, null);
            var application = withHandle != null
                ? (Application)withHandle.Invoke(new object[] { IntPtr.Zero, JniHandleOwnership.DoNotTransfer })
                : (Application)Activator.CreateInstance(applicationType, true);
            _application = application;
            application.OnCreate();
            return application;
        }

        // Launches the assembly's [Activity(MainLauncher = true)] class, as the launcher icon (or a deep link with data) does.
        public static Activity LaunchMainActivity(Assembly assembly, Android.Net.Uri data = null)
        {
            var type = MainLauncher(assembly);
            var intent = data == null ? new Intent(null, type) : new Intent(Intent.ActionView, data, null, type);
            lock (_startedIntents)
            {
                _startedIntents.Add(intent);
            }

            return Launch(intent);
        }

        // Hands a link to the activity whose [IntentFilter] takes it (VIEW, scheme, host, path prefix), as the OS does when
        // a web page redirects back; false when none does.
        public static bool OpenUri(Assembly assembly, string uri)
        {
            var link = new System.Uri(uri);
            // Intent filter categories are not checked here; Android hands a link from a browser
            // only to filters that also list the BROWSABLE category.
            var type = assembly.GetTypes().FirstOrDefault(t => t.GetCustomAttributes<IntentFilterAttribute>(false).Any(filter =>
                filter.Actions.Contains(Intent.ActionView) && string.Equals(filter.DataScheme, link.Scheme, StringComparison.OrdinalIgnoreCase)
                && (filter.DataHost == null || string.Equals(filter.DataHost, link.Host, StringComparison.OrdinalIgnoreCase))
                && (filter.DataPathPrefix == null || link.AbsolutePath.StartsWith(filter.DataPathPrefix, StringComparison.Ordinal))));
            if (type != null)
            {
                StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(uri), null, type));
            }

            return type != null;
        }

        // Ends the running services and the Application (OnDestroy, OnTerminate, as in an emulated process) and forgets
        // every activity, service and system service, as a fresh process would.
        public static void Reset()
        {
            foreach (var service in RunningServices)
            {
                service.OnDestroy();
            }

            _application?.OnTerminate();
            lock (_activities)
            {
                _activities.Clear();
            }

            lock (_startedIntents)
            {
                _startedIntents.Clear();
            }

            lock (_services)
            {
                _services.Clear();
            }

            lock (_systemServices)
            {
                _systemServices.Clear();
            }

            _application = null;
        }

        internal static void StartActivity(Intent intent)
        {
            lock (_startedIntents)
            {
                _startedIntents.Add(intent);
            }

            if (intent.ComponentType != null)
            {
                // Only intents that name a class are run; Android would resolve an implicit intent
                // through the installed apps' intent filters, while here such an intent is only
                // recorded.
                Handler.PostToMain(() => Launch(intent), 0);
            }
        }

        // The assembly's [Activity(MainLauncher = true)] class.
        internal static Type MainLauncher(Assembly assembly)
        {
            return assembly.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>(false)?.MainLauncher == true);
        }

        internal static bool IsTaskRoot(Activity activity)
        {
            lock (_activities)
            {
                return _activities.FirstOrDefault() == activity;
            }
        }

        private static Activity Launch(Intent intent)
        {
            // Each intent creates a new instance on top of the list; launch modes and intent
            // flags, which Android uses to reuse or clear activities, are not consulted.
            var activity = (Activity)Activator.CreateInstance(intent.ComponentType, true);
            activity.Intent = intent;
            var previous = CurrentActivity;
            previous?.PerformPause();
            lock (_activities)
            {
                _activities.Add(activity);
            }

            activity.PerformCreate();
            if (!activity.IsFinishing)
            {
                activity.PerformStartAndResume();
            }

            previous?.PerformStop();
            if (activity.IsFinishing)
            {
                Destroy(activity);
            }

            return activity;
        }

        internal static void Destroy(Activity activity)
        {
            bool wasTop;
            lock (_activities)
            {
                if (!_activities.Contains(activity))
                {
                    return;
                }

                wasTop = _activities.Last() == activity;
            }

            activity.PerformDestroy();
            lock (_activities)
            {
                _activities.Remove(activity);
            }

            if (wasTop)
            {
                // Here the activity below is started and resumed only after the destroyed one's
                // PerformDestroy, whereas Android resumes it before the finishing activity gets
                // onStop and onDestroy.
                CurrentActivity?.PerformStartAndResume();
            }
        }

        internal static void StartService(Intent intent)
        {
            var type = intent.ComponentType;
            if (type == null)
            {
                return;
            }

            Handler.PostToMain(() =>
            {
                Service service;
                bool created = false;
                lock (_services)
                {
                    if (!_services.TryGetValue(type, out service))
                    {
                        service = (Service)Activator.CreateInstance(type, true);
                        _services[type] = service;
                        created = true;
                    }
                }

                if (created)
                {
                    service.OnCreate();
                }

                service.OnStartCommand(intent, 0, Interlocked.Increment(ref _startId));
            }, 0);
        }

        internal static bool StopService(Type type)
        {
            lock (_services)
            {
                if (type == null || !_services.ContainsKey(type))
                {
                    return false;
                }
            }

            Handler.PostToMain(() =>
            {
                Service service;
                lock (_services)
                {
                    if (!_services.Remove(type, out service))
                    {
                        return;
                    }
                }

                service.OnDestroy();
                if (service.ForegroundId != 0)
                {
                    ((NotificationManager)GetSystemService(Context.NotificationService)).Cancel(service.ForegroundId);
                }
            }, 0);
            return true;
        }

        internal static Java.Lang.Object GetSystemService(string name)
        {
            lock (_systemServices)
            {
                if (!_systemServices.TryGetValue(name, out var service))
                {
                    // Only these four names give a manager; any other name gives null, and that
                    // null is kept for later calls, while Android also serves managers such as the
                    // connectivity or vibrator one.
                    service = name switch
                    {
                        Context.AudioService => new AudioManager(),
                        Context.LocationService => new LocationManager(),
                        Context.NotificationService => new NotificationManager(),
                        Context.PowerService => new PowerManager(),
                        _ => null
                    };
                    _systemServices[name] = service;
                }

                return service;
            }
        }
    }
}
