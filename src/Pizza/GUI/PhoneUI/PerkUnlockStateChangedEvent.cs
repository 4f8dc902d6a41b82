/*
 * The callback of a perk row whose toggle changed: the row and the toggle's new value.
 */
namespace Pizza.GUI.PhoneUI
{
    public delegate void PerkUnlockStateChangedEvent(PerkElement perkElement, bool selected);
}
