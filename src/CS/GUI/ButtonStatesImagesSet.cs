/*
 * The images of a main-menu button in its states, as set in the menu backgrounds configuration.
 */
using System;

namespace CS.GUI
{
    [Serializable]
    public class ButtonStatesImagesSet
    {
    }
}
