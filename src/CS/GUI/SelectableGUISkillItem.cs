/*
 * The skill window's item that the pad can select.
 */
namespace CS.GUI
{
    public class SelectableGUISkillItem : GUISkillItem
    {
    }
}
