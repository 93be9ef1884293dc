// Helpers the older generation calls from Valvadex.Core.Support, written from their callers; where 001 has the same helper, it is used.
using System;
using System.Collections.Generic;
using Valvadex.Support.Extensions;
using Valvadex.Support.Format;
using Xamarin.Forms;

namespace Valvadex.Core.Support
{
    public static class StringExtension
    {
        /// <summary>
        /// Passes the check straight to IsEmailFormat, so this name and that helper always agree.
        /// </summary>
        public static bool IsEmailAddress(this string value)
        {
            return value.IsEmailFormat();
        }

        /// <summary>
        /// Uses ordinal string ==, so the check is case-sensitive, two nulls count as equal, and
        /// null does not equal "".
        /// </summary>
        public static bool PasswordCheck(this string password, string passwordConfirm)
        {
            return password == passwordConfirm;
        }
    }

    public static class Extensions
    {
        public static string FormatMacAddress(this byte[] address)
        {
            return Formatter.FormatMacAddress(address);
        }

        /// <summary>
        /// Starts at element itself, so an element that is already a T is returned. It walks Parent
        /// links until a match or the root, and returns null if none matches or element is null.
        /// </summary>
        public static T FindParent<T>(this Element element) where T : Element
        {
            for (var current = element; current != null; current = current.Parent)
            {
                if (current is T found) return found;
            }
            return null;
        }

        /// <summary>
        /// Assigns through the indexer, so a second call with the same key replaces the earlier
        /// value.
        /// </summary>
        public static void Set(this ResourceDictionary resources, KeyValuePair<string, object> resource)
        {
            resources[resource.Key] = resource.Value;
        }
    }

    public static class NavigationServiceExtension
    {
        /// <summary>
        /// For {"root", "Home"} it builds "/root/Home" and parses that string as an absolute Uri.
        /// </summary>
        public static Uri MakeAbsoluteUri(this string[] pages)
        {
            return new Uri("/" + string.Join("/", pages), UriKind.Absolute);
        }

        public static Uri MakeRelativeUri(this string[] pages)
        {
            return new Uri(string.Join("/", pages), UriKind.Relative);
        }

        public static Uri MakeTabbedPageUri(this string[] pages)
        {
            // For {"Home"} it builds "/root/RootTabbedPage?selectedTab=Home". Several pages are
            // joined with "/" inside the selectedTab value.
            return new[] { "root", "RootTabbedPage?selectedTab=" + string.Join("/", pages) }.MakeAbsoluteUri();
        }
    }
}
