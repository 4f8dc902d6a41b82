/*
 * One skill of the skill window: its button, level and description, the rects that mark its top
 * and bottom, and whether it is selected. Clicking it hands it to the click action.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace CS.GUI
{
    public class GUISkillItem : MonoBehaviour
    {
        [SerializeField] private Button myButton = null;
        [SerializeField] private Text level = null;
        [SerializeField] private Text description = null;
        [SerializeField] private RectTransform rtTop = null;
        [SerializeField] private RectTransform rtBottom = null;

        public Button MyButton => myButton;
        public RectTransform RTTop => rtTop;
        public RectTransform RTBottom => rtBottom;
        public BasicSkill Skill { get; private set; }
        public bool Selected { get; private set; }

        public void SetData(BasicSkill skill)
        {
            Skill = skill;
            RefreshSkillItem();
            RefreshLocalization();
        }

        public void SetClickAction(Action<GUISkillItem> onClick)
        {
            myButton.onClick.AddListener(() => onClick(this));
        }

        public void SetSelected(bool selected)
        {
            Selected = selected;
        }

        public void RefreshSkillItem()
        {
            level.text = $"{Skill.UpgradeLevel}/{SkillSystem.MAX_UPGRADE_LVL}";
        }

        public void RefreshLocalization()
        {
            description.text = Localization.Get("skill_description_" + Skill.ID);
        }
    }
}
