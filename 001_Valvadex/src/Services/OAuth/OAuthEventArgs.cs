/*
 * Carries the URI of an opened deep link to OAuth completion handlers.
 */
using System;
namespace Valvadex.Services.OAuth
{
    public class OAuthEventArgs : EventArgs
    {
        public OAuthEventArgs(Uri uri)
        {
            Uri = uri;
        }
        public Uri Uri { get; set; }
    }
}
