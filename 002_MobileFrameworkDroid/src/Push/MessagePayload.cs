/*
 * Converts a Firebase RemoteMessage data map into the framework's push payload. The alert comes
 * from a JSON "alert" entry when present, and otherwise from separate "title" and "message"
 * entries. Empty fields get PushHelper's default title or "...". Sound, badge, image and channel
 * are read from their own keys. LocalData lets later code attach an image built from a stream.
 */
using Firebase.Messaging;
using MobileFramework.Engine.PushMessage;
using Newtonsoft.Json;
using System.Collections.Generic;
using System;
using Xamarin.Forms;

namespace MobileFramework.Droid.Push
{
    public class MessagePayload : IMessagePayload
    {
        public MessagePayload(RemoteMessage message)
        {
            this.LocalData = new LocalData();
            Id = message.MessageId;
            IDictionary<string, string> messageData = message.Data;
            var alertMessage = messageData.ContainsKey("alert") ? messageData["alert"] : null;
            // A missing or blank alert entry falls back to the flat keys. For example, data
            // containing only title "Hi" gives Title "Hi" and, after the fill-in below, Body
            // "...".
            if (string.IsNullOrWhiteSpace(alertMessage))
            {
                Alert = new Alert()
                {
                    Title = messageData.ContainsKey("title") ? messageData["title"] : null,
                    Body = messageData.ContainsKey("message") ? messageData["message"] : null
                };
            }
            else
            {
                Alert = JsonConvert.DeserializeObject<Alert>(alertMessage);
            }
            // DefaultTitle stays null until PushHelper.ConfigureFirebirdServices has run, so an
            // empty title may remain null here.
            if (string.IsNullOrEmpty(Alert.Title)) Alert.Title = PushHelper.Instance.DefaultTitle;
            if (string.IsNullOrEmpty(Alert.Body)) Alert.Body = "...";

            Sound = messageData.ContainsKey("sound") ? messageData["sound"] : null;
            // UseSound is true only when a non-blank sound entry is present.
            UseSound = !string.IsNullOrWhiteSpace(Sound);

            var badgeMessage = messageData.ContainsKey("badge") ? messageData["badge"] : null;
            // A blank or missing badge gives null. "5" gives 5, and non-numeric text such as "3a"
            // makes Convert.ToInt32 throw out of the constructor.
            Badge = string.IsNullOrWhiteSpace(badgeMessage) ? default(int?) : Convert.ToInt32(badgeMessage);

            Image = messageData.ContainsKey("image") ? messageData["image"] : null;
            // A missing channelId maps to "default", the same value as
            // PushHelper.DEFAULT_CHANNEL_ID.
            ChannelId = messageData.ContainsKey("channelId") ? messageData["channelId"] : "default";
        }

        public string Id { get; private set; }

        public IAlert Alert { get; private set; }
        public string Sound { get; private set; }
        public bool UseSound { get; private set; }
        public int? Badge { get; private set; }
        public string Image { get; private set; }
        public ILocalData LocalData { get; private set; }
        public string ChannelId { get; private set; }
    }
    public class Alert : IAlert
    {
        public string Title { get; set; }
        public string Body { get; set; }
    }
    public class LocalData : ILocalData
    {
        public ImageSource ImageSource { get; private set; }
        /// <summary>
        /// The stream factory is handed to ImageSource.FromStream, which stores it and calls it
        /// later rather than here.
        /// </summary>
        public void ImageSourceFromStream(Func<System.IO.Stream> stream)
        {
            this.ImageSource = ImageSource.FromStream(stream);
        }
    }
}
