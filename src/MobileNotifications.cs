/*
 * The kitchen phone's notifications. Notifying a view pushes a notification to it, unread until
 * the view is shown, and tells the listeners (the phone) at once which app and view it is for, so
 * that they read the item the notifier has just recorded; nothing is told while the kitchen has no
 * phone or the phone has no such view.
 */
using System;
using System.Linq;
using Baking.GUI.PhoneUI;

public class MobileNotifications
{
    public static event Action<MobileApp, MobileAppView> OnNotify;

    public void Notify<T>() where T : MobileAppView
    {
        MobileApp app = PhoneController.Me?.Apps.FirstOrDefault(a => a.GetView<T>() != null);

        if (app != null)
        {
            T view = app.GetView<T>();
            (view as IPushNotification)?.OnPushNotification();
            OnNotify?.Invoke(app, view);
        }
    }
}
