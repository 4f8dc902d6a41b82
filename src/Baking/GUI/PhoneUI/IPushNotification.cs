/*
 * A phone view that can be notified of something new; the flag stays set until the view is read.
 */
namespace Baking.GUI.PhoneUI
{
    public interface IPushNotification
    {
        bool PushedNotification { get; }

        void OnPushNotification();

        void MarkAsRead();
    }
}
