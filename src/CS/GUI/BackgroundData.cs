/*
 * One main-menu background variant, as set in the menu backgrounds configuration.
 */
using System;

namespace CS.GUI
{
    [Serializable]
    public class BackgroundData
    {
    }
}
