/*
 * The kitchen phone's notifications: which of its views have something new to show, until they are
 * shown.
 */
using System;
using System.Collections.Generic;

public class MobileNotifications
{
    private readonly HashSet<Type> notifiedViews = new HashSet<Type>();

    public void Notify<T>()
    {
        notifiedViews.Add(typeof(T));
    }
}
