/*
 * Stand-in for Android.Support.V4.App.NotificationCompat (the support library's notification
 * builder): Build gives the Notification that the builder's Set... calls describe.
 */
using Android.App;
using Android.Content;

namespace Android.Support.V4.App
{
    public class NotificationCompat
    {
        public abstract class Style
        {
        }

        public class BigTextStyle : Style
        {
            public string Text { get; private set; }

            public BigTextStyle BigText(string text)
            {
                Text = text;
                return this;
            }
        }

        public class Builder
        {
            readonly Notification _notification = new Notification();
            Style _style;

            public Builder(Context context, string channelId)
            {
                _notification.ChannelId = channelId;
            }

            public Builder SetContentIntent(PendingIntent intent) { _notification.ContentIntent = intent; return this; }
            /// <summary>
            /// Small icon, sound, priority, ongoing and category are ignored in this stub (the
            /// Notification keeps none of them), unlike the support library's builder, which sets
            /// each on the notification it builds.
            /// </summary>
            public Builder SetSmallIcon(int icon) => this;
            public Builder SetContentTitle(string title) { _notification.Title = title; return this; }
            public Builder SetContentText(string text) { _notification.Text = text; return this; }
            public Builder SetStyle(Style style) { _style = style; return this; }
            public Builder SetWhen(long when) { _notification.When = when; return this; }
            public Builder SetAutoCancel(bool autoCancel) { _notification.AutoCancel = autoCancel; return this; }
            public Builder SetSound(Android.Net.Uri sound) => this;
            public Builder SetPriority(int priority) => this;
            public Builder SetOngoing(bool ongoing) => this;
            public Builder SetCategory(string category) => this;

            // An expanded big-text style shows its text in place of the content text.
            public Notification Build()
            {
                if (_style is BigTextStyle bigText && bigText.Text != null)
                    _notification.Text = bigText.Text;
                return _notification;
            }
        }
    }
}
