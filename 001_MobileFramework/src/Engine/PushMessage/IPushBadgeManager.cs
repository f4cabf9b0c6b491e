using System;

namespace MobileFramework.Engine.PushMessage
{
    /// <summary>
    /// Pages subscribe while visible and get the badge (unread valid messages) on each change.
    /// </summary>
    public interface IPushBadgeManager
    {
        /// <summary>
        /// One handler per owner: a new subscription of the same owner replaces the old one.
        /// </summary>
        void OnBadgeUpdateSubscribe(object owner, Action<BadgeBox> handler);

        void OnBadgeUpdateUnsubscribe(object owner);

        /// <summary>
        /// Counts the badge again and sends it to every subscriber on the main thread.
        /// </summary>
        void RiseOnBadgeUpdate();
    }
}
