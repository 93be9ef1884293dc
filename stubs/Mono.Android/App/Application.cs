// Stand-in for Mono.Android's Android.App Application/Activity/Service (not served here): lifecycles driven in-process by AndroidHost.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;

namespace Android.App
{
    /// <summary>
    /// Runs application, activity and service lifecycles in-process: the host calls the internal
    /// Perform methods, which skip a repeated start, resume, pause or stop, and each activity
    /// callback forwards its event to the lifecycle callbacks registered on the application. Finish
    /// posts destruction to the main handler, but while OnCreate runs it only marks the activity as
    /// finishing. StartForeground posts its notification through the notification manager, and
    /// StopSelf asks the host to stop the service by its type.
    /// </summary>
    public class Application : Context
    {
        private readonly List<IActivityLifecycleCallbacks> _callbacks = new List<IActivityLifecycleCallbacks>();

        public Application()
        {
        }

        public Application(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public static Context Context => AndroidHost.Application;

        public virtual void OnCreate()
        {
        }

        public virtual void OnTerminate()
        {
        }

        public void RegisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback)
        {
            _callbacks.Add(callback);
        }

        public void UnregisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback)
        {
            _callbacks.Remove(callback);
        }

        internal void Dispatch(Action<IActivityLifecycleCallbacks> call)
        {
            // Iterates a copy, so a callback may register or unregister callbacks while the
            // dispatch runs.
            foreach (var callback in _callbacks.ToArray())
            {
                call(callback);
            }
        }

        public interface IActivityLifecycleCallbacks
        {
            void OnActivityCreated(Activity activity, Bundle savedInstanceState);

            void OnActivityDestroyed(Activity activity);

            void OnActivityPaused(Activity activity);

            void OnActivityResumed(Activity activity);

            void OnActivitySaveInstanceState(Activity activity, Bundle outState);

            void OnActivityStarted(Activity activity);

            void OnActivityStopped(Activity activity);
        }
    }

    public enum Result
    {
    }

    public class Activity : Context
    {
        private bool _started;
        private bool _resumed;

        public Intent Intent { get; set; }

        public Application Application => AndroidHost.Application;

        public bool IsTaskRoot => AndroidHost.IsTaskRoot(this);

        internal bool IsCreating { get; private set; }

        internal bool IsFinishing { get; private set; }

        /// <summary>
        /// The layout id is ignored in this stub and no view is inflated, unlike Android.
        /// </summary>
        public void SetContentView(int layoutResID)
        {
        }

        public void OverridePendingTransition(int enterAnim, int exitAnim)
        {
        }

        public void Finish()
        {
            IsFinishing = true;
            if (!IsCreating)
            {
                Handler.PostToMain(() => AndroidHost.Destroy(this), 0);
            }
        }

        // The host's back key: by default the activity finishes.
        public virtual void OnBackPressed()
        {
            Finish();
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
        }

        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
        }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
            Application.Dispatch(callback => callback.OnActivityCreated(this, savedInstanceState));
        }

        protected virtual void OnStart()
        {
            Application.Dispatch(callback => callback.OnActivityStarted(this));
        }

        protected virtual void OnResume()
        {
            Application.Dispatch(callback => callback.OnActivityResumed(this));
        }

        protected virtual void OnPause()
        {
            Application.Dispatch(callback => callback.OnActivityPaused(this));
        }

        protected virtual void OnStop()
        {
            Application.Dispatch(callback => callback.OnActivityStopped(this));
        }

        protected virtual void OnDestroy()
        {
            Application.Dispatch(callback => callback.OnActivityDestroyed(this));
        }

        internal void PerformCreate()
        {
            IsCreating = true;
            try
            {
                OnCreate(null);
            }
            finally
            {
                IsCreating = false;
            }
        }

        internal void PerformStartAndResume()
        {
            if (!_started)
            {
                _started = true;
                OnStart();
            }

            if (!_resumed)
            {
                _resumed = true;
                OnResume();
            }
        }

        internal void PerformPause()
        {
            if (_resumed)
            {
                _resumed = false;
                OnPause();
            }
        }

        internal void PerformStop()
        {
            PerformPause();
            if (_started)
            {
                _started = false;
                OnStop();
            }
        }

        internal void PerformDestroy()
        {
            PerformStop();
            OnDestroy();
        }
    }

    public enum StartCommandResult
    {
        Sticky = 1
    }

    [Flags]
    public enum StartCommandFlags
    {
    }

    public abstract class Service : Context
    {
        internal int ForegroundId { get; private set; }

        public Application Application => AndroidHost.Application;

        public virtual void OnCreate()
        {
        }

        public virtual StartCommandResult OnStartCommand(Intent intent, [GeneratedEnum] StartCommandFlags flags, int startId)
        {
            return StartCommandResult.Sticky;
        }

        public virtual void OnDestroy()
        {
        }

        public abstract IBinder OnBind(Intent intent);

        public void StartForeground(int id, Notification notification)
        {
            ForegroundId = id;
            ((NotificationManager)GetSystemService(NotificationService)).Notify(id, notification);
        }

        public void StopSelf()
        {
            AndroidHost.StopService(GetType());
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ApplicationAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Name { get; set; }

        public string Label { get; set; }

        public string Icon { get; set; }

        public string Theme { get; set; }

        public bool MainLauncher { get; set; }

        public ScreenOrientation ScreenOrientation { get; set; }

        public ConfigChanges ConfigurationChanges { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions)
        {
            Actions = actions;
        }

        public string[] Actions { get; }

        public string[] Categories { get; set; }

        public string DataScheme { get; set; }

        public string DataHost { get; set; }

        public string DataPathPrefix { get; set; }
    }
}
