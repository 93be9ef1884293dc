// Stand-in for Xamarin.Essentials (not served here): browser, e-mail, share and speech requests, recorded for the host to show.
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class HostRecord
    {
        public static List<string> Opened { get; } = new List<string>();

        public static List<string> Spoken { get; } = new List<string>();

        internal static Task Add(List<string> list, string entry)
        {
            lock (list)
            {
                list.Add(entry);
            }
            return Task.CompletedTask;
        }
    }

    public enum BrowserLaunchMode
    {
        SystemPreferred,
        External
    }

    /// <summary>
    /// Nothing opens: each call here only appends a line to HostRecord, where the library hands the
    /// request to the platform's browser, mail, share or speech service.
    /// </summary>
    public static class Browser
    {
        public static Task OpenAsync(string uri, BrowserLaunchMode launchMode)
        {
            return HostRecord.Add(HostRecord.Opened, "browser " + uri);
        }
    }

    public class EmailMessage
    {
        public string Subject { get; set; }

        public string Body { get; set; }

        public List<string> To { get; set; }
    }

    public static class Email
    {
        public static Task ComposeAsync(EmailMessage message)
        {
            return HostRecord.Add(HostRecord.Opened, $"email to {string.Join(", ", message.To ?? new List<string>())}: {message.Subject}\n{message.Body}");
        }
    }

    public class ShareFile
    {
        public ShareFile(string fullPath)
        {
            FullPath = fullPath;
        }

        public string FullPath { get; }
    }

    public class ShareFileRequest
    {
        public string Title { get; set; }

        public ShareFile File { get; set; }
    }

    public static class Share
    {
        public static Task RequestAsync(ShareFileRequest request)
        {
            return HostRecord.Add(HostRecord.Opened, $"share {request.Title}: {request.File?.FullPath}");
        }
    }

    public static class TextToSpeech
    {
        public static Task SpeakAsync(string text, CancellationToken cancelToken = default)
        {
            return HostRecord.Add(HostRecord.Spoken, text);
        }
    }
}
