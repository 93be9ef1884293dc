// Stand-in for Mono.Android's Android.Content (not served here): Context whose activity/service starts and system services go to the in-process AndroidHost, and Intent.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string AudioService = "audio";
        public const string LocationService = "location";
        public const string NotificationService = "notification";
        public const string PowerService = "power";

        protected Context()
        {
        }

        protected Context(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        public virtual Context ApplicationContext => Application.Context;

        public virtual Resources Resources => Resources.Shared;

        public virtual string PackageName => AndroidHost.PackageName;

        public virtual Android.Content.PM.PackageManager PackageManager { get; } = new Android.Content.PM.PackageManager();

        public virtual void StartActivity(Intent intent)
        {
            AndroidHost.StartActivity(intent);
        }

        public virtual void StartService(Intent service)
        {
            AndroidHost.StartService(service);
        }

        public virtual bool StopService(Intent service)
        {
            return AndroidHost.StopService(service.ComponentType);
        }

        public virtual Java.Lang.Object GetSystemService(string name)
        {
            return AndroidHost.GetSystemService(name);
        }
    }

    [Flags]
    public enum ActivityFlags
    {
        NewTask = 0x10000000,
        SingleTop = 0x20000000
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";
        public const string CategoryDefault = "android.intent.category.DEFAULT";

        private readonly List<string> _categories = new List<string>();

        public Intent()
        {
        }

        public Intent(string action)
        {
            Action = action;
        }

        /// <summary>
        /// The context is ignored here; Android takes the component's package from it.
        /// </summary>
        public Intent(Context packageContext, Type type)
        {
            ComponentType = type;
        }

        /// <summary>
        /// Here too the context is ignored.
        /// </summary>
        public Intent(string action, Android.Net.Uri uri, Context packageContext, Type type)
        {
            Action = action;
            Data = uri;
            ComponentType = type;
        }

        public string Action { get; set; }

        public Android.Net.Uri Data { get; set; }

        public ActivityFlags Flags { get; set; }

        /// <summary>
        /// This is empty rather than null when no category was added; Android returns null in that
        /// case.
        /// </summary>
        public ICollection<string> Categories => _categories;

        public Bundle Extras { get; private set; }

        // Stand-in only: the activity or service class the intent names (null for an action-only intent).
        public Type ComponentType { get; }

        public Intent SetAction(string action)
        {
            Action = action;
            return this;
        }

        public Intent SetFlags(ActivityFlags flags)
        {
            Flags = flags;
            return this;
        }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        public Intent AddCategory(string category)
        {
            _categories.Add(category);
            return this;
        }

        public Intent PutExtras(Bundle extras)
        {
            Extras ??= new Bundle();
            foreach (var pair in extras.Values)
            {
                Extras.Values[pair.Key] = pair.Value;
            }

            return this;
        }
    }
}

namespace Android.Content.PM
{
    public class PackageManager : Java.Lang.Object
    {
        // The launcher's intent of the running app (its MainLauncher activity); null for another package.
        public virtual Intent GetLaunchIntentForPackage(string packageName)
        {
            // Android's launch intent also carries the main action, the launcher category and the
            // new-task flag; this one has none of them.
            return packageName == AndroidHost.PackageName ? new Intent(null, AndroidHost.MainLauncher(AndroidHost.Application.GetType().Assembly)) : null;
        }
    }

    public enum ScreenOrientation
    {
        Portrait = 1
    }

    [Flags]
    public enum ConfigChanges
    {
        Orientation = 128,
        ScreenSize = 1024
    }

    public enum Permission
    {
        Denied = -1,
        Granted = 0
    }
}

namespace Android.Content.Res
{
    public class ColorStateList : Java.Lang.Object
    {
        /// <summary>
        /// The states and colours are dropped; Android's class keeps them to pick a colour for each
        /// view state.
        /// </summary>
        public ColorStateList(int[][] states, int[] colors)
        {
        }
    }

    public sealed class Resources : Java.Lang.Object
    {
        internal static readonly Resources Shared = new Resources();

        private Resources()
        {
        }

        public Android.Util.DisplayMetrics DisplayMetrics { get; } = new Android.Util.DisplayMetrics();

        // There are no string tables here: the name of the head's Resource.String constant stands for the text.
        public string GetString(int resId)
        {
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                foreach (var type in assembly.IsDynamic ? Type.EmptyTypes : assembly.GetExportedTypes())
                {
                    if (type.Name == "String" && type.DeclaringType?.Name == "Resource")
                    {
                        foreach (var field in type.GetFields())
                        {
                            if (field.IsLiteral && field.GetRawConstantValue() is int id && id == resId)
                            {
                                return field.Name;
                            }
                        }
                    }
                }
            }

            // An unknown id throws InvalidOperationException here, where Android throws
            // Resources.NotFoundException.
            throw new InvalidOperationException("No string resource 0x" + resId.ToString("x8"));
        }
    }
}
