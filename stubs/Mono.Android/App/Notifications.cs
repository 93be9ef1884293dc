// Stand-in for Mono.Android's Android.App notifications (not served here): notifications and channels are recorded, nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Media;

namespace Android.App
{
    /// <summary>
    /// Builds notifications as plain records, and the notification manager keeps the channels, the
    /// notifications currently shown by id and every notification ever posted, all under one lock
    /// and read back as copies. Channels keep only their id, and a pending intent only wraps the
    /// intent it was given.
    /// </summary>
    public class Notification : Java.Lang.Object
    {
        public string ChannelId { get; private set; }

        // Stand-in only: what the notification shows.
        public string ContentTitle { get; private set; }

        public string ContentText { get; private set; }

        public int SmallIcon { get; private set; }

        public PendingIntent ContentIntent { get; private set; }

        public class Builder : Java.Lang.Object
        {
            private readonly Notification _notification = new Notification();

            public Builder(Context context)
            {
            }

            public Builder(Context context, string channelId)
            {
                _notification.ChannelId = channelId;
            }

            public Builder SetContentTitle(string title)
            {
                _notification.ContentTitle = title;
                return this;
            }

            public Builder SetContentText(string text)
            {
                _notification.ContentText = text;
                return this;
            }

            public Builder SetSmallIcon(int icon)
            {
                _notification.SmallIcon = icon;
                return this;
            }

            public Builder SetContentIntent(PendingIntent intent)
            {
                _notification.ContentIntent = intent;
                return this;
            }

            public Notification Build()
            {
                // Build returns a shallow copy, so later setter calls on the builder do not change
                // a notification already built.
                return (Notification)_notification.MemberwiseClone();
            }
        }
    }

    public enum NotificationImportance
    {
        Low = 2
    }

    public class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, string name, NotificationImportance importance)
        {
            Id = id;
        }

        public string Id { get; }

        public void SetVibrationPattern(long[] pattern)
        {
        }

        public void EnableVibration(bool vibration)
        {
        }

        public void SetSound(Android.Net.Uri sound, AudioAttributes audioAttributes)
        {
        }
    }

    public sealed class NotificationManager : Java.Lang.Object
    {
        private readonly List<NotificationChannel> _channels = new List<NotificationChannel>();
        private readonly Dictionary<int, Notification> _active = new Dictionary<int, Notification>();
        private readonly List<Notification> _posted = new List<Notification>();

        internal NotificationManager()
        {
        }

        public IList<NotificationChannel> NotificationChannels
        {
            get
            {
                lock (_channels)
                {
                    return _channels.ToList();
                }
            }
        }

        // Stand-in only: the notifications shown now, by id.
        public IDictionary<int, Notification> ActiveNotifications
        {
            get
            {
                lock (_channels)
                {
                    return new Dictionary<int, Notification>(_active);
                }
            }
        }

        // Stand-in only: every notification posted, in order.
        public IList<Notification> PostedNotifications
        {
            get
            {
                lock (_channels)
                {
                    return _posted.ToList();
                }
            }
        }

        public void CreateNotificationChannel(NotificationChannel channel)
        {
            lock (_channels)
            {
                _channels.RemoveAll(existing => existing.Id == channel.Id);
                _channels.Add(channel);
            }
        }

        public void DeleteNotificationChannel(string channelId)
        {
            lock (_channels)
            {
                _channels.RemoveAll(existing => existing.Id == channelId);
            }
        }

        public void Notify(int id, Notification notification)
        {
            lock (_channels)
            {
                _active[id] = notification;
                _posted.Add(notification);
            }
        }

        public void Cancel(int id)
        {
            lock (_channels)
            {
                _active.Remove(id);
            }
        }
    }

    [Flags]
    public enum PendingIntentFlags
    {
        UpdateCurrent = 134217728
    }

    public sealed class PendingIntent : Java.Lang.Object
    {
        private PendingIntent(Intent intent)
        {
            Intent = intent;
        }

        // Stand-in only: the activity intent it would start.
        public Intent Intent { get; }

        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            return new PendingIntent(intent);
        }
    }
}
