/*
 * What the decoration window shows of a hovered decoration source: its name, icon and amounts.
 */
using UnityEngine;

namespace Pizza.Decoration
{
    public interface IUIPizzaDecorateElement
    {
        bool DecorateEnabled { get; }
        string DecorateNameKey { get; }
        Sprite DecorateIcon { get; }
        bool DecorateUseCustomIcon { get; }
        Color DecorateIconColor { get; }
        string DecorateInBemarValue { get; }
        string DecorateBemarCapacity { get; }
        string DecorateInHandValue { get; }
    }
}
