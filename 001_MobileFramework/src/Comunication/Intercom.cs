/*
 * Carries typed broadcasts between components over named channels on Xamarin.Forms
 * MessagingCenter. Each message is wrapped in an IntercomBox that records the value, the channel
 * and the sending instance. When a sender passes a callback, it first subscribes to a private
 * callback channel derived from the box. Each subscriber's handler then sends box.Feedback back on
 * that channel, and the sender's subscription is removed after the first reply. Subscriptions
 * accept only messages sent by the same Intercom instance.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace MobileFramework.Comunication
{
    /// <summary>
    /// Responsável pela integração entre chatlets, permitindo que chatlets diferentes de comunique por broadcast.
    /// </summary>
    public class Intercom
    {
        /// <summary>
        /// The type arguments must match on both sides, because MessagingCenter delivers a message
        /// only to subscriptions with the same TValue and TFeedback.
        /// </summary>
        public class IntercomBox<TValue, TFeedback>
        {
            internal IntercomBox(Intercom sender, string channel, TValue parameters)
            {
                // A fresh Guid for each message makes the derived callback channel unique, so
                // pending feedback for different messages on one channel cannot collide.
                Uid = Guid.NewGuid();
                Value = parameters;
                Sender = sender;
                ChannelName = channel;
            }

            public Guid Uid { get; private set; }

            /// <summary>
            /// Valor que foi disparado no canal.
            /// </summary>
            public TValue Value { get; private set; }

            /// <summary>
            /// Nome do canal no qual a mensagem foi publicada.
            /// </summary>
            public string ChannelName { get; private set; }

            /// <summary>
            /// Instância do Intercom que disparou o evento.
            /// </summary>
            public Intercom Sender { get; private set; }

            /// <summary>
            /// Feedback para o sender (opcional).
            /// </summary>
            public TFeedback Feedback { get; set; }

            /// <summary>
            /// Indica se o sender espera um feedback quando execução (opcional).
            /// </summary>
            public bool FeedbackRequired { get; internal set; }

            // Callback name
            internal string ChannelCallbackName { get { return ChannelName + "-" + Uid.ToString() + "-callback"; } }

            public override string ToString()
            {
                return this.Value.ToString();
            }
        }

        private readonly IList<string> channels = new List<string>();
        public IReadOnlyList<string> PublicChannels { get { return this.channels as IReadOnlyList<string>; } }

        public Intercom() { }

        /// <summary>
        /// Shared lazily created instance; because Subscribe filters by source, only messages sent
        /// through the same instance reach its subscribers.
        /// </summary>
        private static readonly Lazy<Intercom> lazy = new Lazy<Intercom>(() => new Intercom());
        public static Intercom Instance { get { return lazy.Value; } }

        /// <summary>
        /// No callback, so no feedback is requested; the box is typed with TFeedback equal to
        /// TValue, which matches only the single-type Subscribe overload.
        /// </summary>
        public void Send<TValue>(string channel, TValue body)
        {
            this.SendWithFeedback<TValue, TValue>(channel, body, null);
        }

        public void SendWithFeedback<TValue, TFeedback>(string channel, TValue body, Action<TFeedback> callback)
        {
            var box = new IntercomBox<TValue, TFeedback>(this, channel, body);

            // The reply subscription is registered before the message is sent, so feedback from a
            // synchronous handler is not lost.
            if (callback != null)
            {
                box.FeedbackRequired = true;
                MessagingCenter.Subscribe<Intercom, TFeedback>(this, box.ChannelCallbackName, (sender, feedback) =>
                {
                    callback.Invoke(feedback);
                    // One-shot: with several subscribers each one replies, but only the first
                    // reply reaches the callback, because the subscription is removed after it.
                    MessagingCenter.Unsubscribe<Intercom, TFeedback>(this, box.ChannelCallbackName);
                });
            }

            MessagingCenter.Send<Intercom, IntercomBox<TValue, TFeedback>>(this, channel, box);
        }

        public void Subscribe<TValue>(object subscriber, string channel, Action<IntercomBox<TValue, TValue>> onReceiveMessage)
        {
            this.Subscribe<TValue, TValue>(subscriber, channel, onReceiveMessage);
        }

        public void Subscribe<TValue, TFeedback>(object subscriber, string channel, Action<IntercomBox<TValue, TFeedback>> onReceiveMessage)
        {
            // Passing this as the source filters out other Intercom instances; after the handler
            // runs, whatever it put in box.Feedback (the default if unset) is sent back whenever
            // the sender asked for feedback.
            MessagingCenter.Subscribe<Intercom, IntercomBox<TValue, TFeedback>>(subscriber, channel, (sender, box) =>
            {
                onReceiveMessage.Invoke(box);

                if (box.FeedbackRequired)
                {
                    MessagingCenter.Send<Intercom, TFeedback>(this, box.ChannelCallbackName, box.Feedback);
                }
            }, this);
        }

        public void Unsubscribe<TValue>(object subscriber, string channel)
        {
            // Removes only subscriptions made with the single-type Subscribe, where TFeedback
            // equals TValue.
            MessagingCenter.Unsubscribe<Intercom, IntercomBox<TValue, TValue>>(subscriber, channel);
        }
    }
}
