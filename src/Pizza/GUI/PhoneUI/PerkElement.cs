/*
 * One row in the perk list. It shows a perk's icon, localized name and description, super or
 * normal backgrounds, and a toggle that works only for bought perks. The owner assigns the perk
 * and callback with SetData, then calls RefreshView; toggle changes go back through that callback.
 * Disabling the row drops its perk, so it must be assigned again when reused.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Pizza.GUI.PhoneUI
{
    public class PerkElement : MonoBehaviour, IPointerExitHandler
    {
        [SerializeField] private Image perkIcon;
        [SerializeField] private AutoLocalizedTextMeshProUGUI perkName;
        [SerializeField] private AutoLocalizedTextMeshProUGUI perkDescription;
        [SerializeField] private GameObject separatorObject;

        [SerializeField] private Image perkBackground0;
        [SerializeField] private Image perkBackground1;
        [SerializeField] private Image perkBackground2;

        [SerializeField] private Sprite normalPerkBg0;
        [SerializeField] private Sprite normalPerkBg1;
        [SerializeField] private Sprite normalPerkBg2;

        [SerializeField] private Sprite superPerkBg0;
        [SerializeField] private Sprite superPerkBg1;
        [SerializeField] private Sprite superPerkBg2;

        [SerializeField] private Image lockIcon;
        public Toggle selectToggle;

        public BasicPerk AssignedPerk { get; private set; }
        /// <summary>
        /// The owner's handler, called with this row and the new toggle value.
        /// </summary>
        private PerkUnlockStateChangedEvent SelectCallback { get; set; }
        private Animator myAnim;

        private static readonly int DEFAULT_ANIM_HASH = Animator.StringToHash("Normal");

        private void Awake()
        {
            myAnim = GetComponent<Animator>();
        }

        public void SetData(BasicPerk basicPerk, PerkUnlockStateChangedEvent selectCallback)
        {
            AssignedPerk = basicPerk;
            SelectCallback = selectCallback;
        }

        public void RefreshView()
        {
            // With no perk assigned, for example when OnEnable runs before the owner calls
            // SetData, the row is left as it is.
            if (AssignedPerk == null)
            {
                return;
            }

            perkIcon.sprite = PizzaSkillSystem.Me.GetPerkSprite(AssignedPerk);
            perkName.text = Localization.Get(AssignedPerk.LocalizationKey);
            perkDescription.text = AssignedPerk.GetDescription();
            // The separator is hidden only on the last child of the parent, so rows are divided
            // without a trailing line.
            separatorObject?.SetActive(transform.GetSiblingIndex() != transform.parent.childCount - 1);

            bool isSuperPerk = PizzaSkillSystem.Me.IsSuperPerk(AssignedPerk);
            perkBackground0.sprite = isSuperPerk ? superPerkBg0 : normalPerkBg0;
            perkBackground1.sprite = isSuperPerk ? superPerkBg1 : normalPerkBg1;
            perkBackground2.sprite = isSuperPerk ? superPerkBg2 : normalPerkBg2;

            // The middle background shows once the player's level reaches the perk's minimum; a
            // minimum of 5 at level 4 hides it.
            perkBackground1.gameObject.SetActive(AssignedPerk.MinimalLvL <= PlayerStats.Me.expLevel);

            RefreshSelectToggleState();

            // The lock shows exactly when the toggle is unusable, which means the perk is not
            // bought.
            lockIcon.enabled = !selectToggle.interactable;
        }

        private void RefreshSelectToggleState()
        {
            selectToggle.interactable = SkillSystem.Me.IsPerkBought(AssignedPerk.ID);
            // A perk that is not bought always shows off, whatever its unlock state.
            selectToggle.isOn = selectToggle.interactable ? AssignedPerk.IsUnlock : false;
        }

        protected virtual void OnEnable()
        {
            Localization.OnLanguageChange += OnLanguageChange;
            selectToggle.onValueChanged.AddListener(PerkSelectHandler);
            RefreshView();

            // Puts the animator back in the "Normal" state one frame after the row is enabled.
            Game.Coroutines.StartWaitForNextFrame(() => myAnim.Play(DEFAULT_ANIM_HASH));
        }

        protected virtual void OnDisable()
        {
            Localization.OnLanguageChange -= OnLanguageChange;
            selectToggle.onValueChanged.RemoveListener(PerkSelectHandler);
            // A re-enabled row shows nothing until SetData runs again.
            AssignedPerk = null;
        }

        private void OnLanguageChange(string language)
        {
            RefreshView();
        }

        private void PerkSelectHandler(bool selected)
        {
            SelectCallback?.Invoke(this, selected);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            // Clears the EventSystem selection only when this row holds it, so the pointer leaving
            // does not clear another row's selection.
            if (EventSystem.current.currentSelectedGameObject?.GetInstanceID() == gameObject.GetInstanceID())
            {
                EventSystem.current.SetSelectedGameObject(null);
            }
        }
    }
}
