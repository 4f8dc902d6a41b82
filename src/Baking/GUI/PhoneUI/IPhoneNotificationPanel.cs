/*
 * The phone's pop-up panel: it queues notifications, ages the one shown by the frame time it is
 * given, and is visible while one is shown.
 */
namespace Baking.GUI.PhoneUI
{
    public interface IPhoneNotificationPanel
    {
        bool Visible { get; }

        void QueueNotification(NotificationData notification);

        void UpdatePanel(float deltaTime);

        void ForceHide();
    }
}
