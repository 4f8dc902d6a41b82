/*
 * Marks an enum field that the editor draws as a menu with submenus.
 */
using UnityEngine;

namespace WIUtils
{
    public class EnumSubmenuDrawerPropertyAttribute : PropertyAttribute
    {
    }
}
