// Stand-in for Xamarin.Forms.Platform.Android's Forms class and ExportRendererAttribute (not served here).
using System;
using Android.Content;
using Android.OS;

namespace Xamarin.Forms
{
    public static class Forms
    {
        [Obsolete("Context is obsolete; kept because the head calls it.")]
        public static Context Context { get; private set; }

        public static bool IsInitialized { get; private set; }

        /// <summary>
        /// Only the context and the flag are stored here; the real Init also sets up the platform
        /// services before any page is shown.
        /// </summary>
        public static void Init(Context activity, Bundle bundle)
        {
#pragma warning disable CS0618
            Context = activity;
#pragma warning restore CS0618
            IsInitialized = true;
        }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : Attribute
    {
        public ExportRendererAttribute(Type handler, Type target)
        {
            Handler = handler;
            Target = target;
        }

        public Type Handler { get; }

        public Type Target { get; }
    }
}
