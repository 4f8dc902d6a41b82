/*
 * The saved state of one tray component; each kind of component saves its own data in a subclass.
 */
using System;

namespace Pizza
{
    [Serializable]
    public class BemarComponentSave
    {
    }
}
