/*
 * The saved state of a tray: the saves of its components.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pizza
{
    [Serializable]
    public class BemarSave : MovableSave
    {
        public List<BemarComponentSave> ComponentsSaves = new List<BemarComponentSave>();

        public BemarSave Set(BemarBase bemar)
        {
            ComponentsSaves = bemar.Components.Select(component => component.SaveYourself()).ToList();
            return this;
        }
    }
}
