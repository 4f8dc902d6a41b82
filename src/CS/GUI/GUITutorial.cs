/*
 * Manages the side panel of input hints. Other code calls ShowActionTutorial each frame for each
 * hint it wants. The first call for a key creates a label under the grid or a custom parent, and
 * every call marks that label visible and sets its text and icons. Update then shows the marked
 * labels, hides the rest, slides the panel in or out, and clears every mark. A hint therefore
 * disappears on the next frame that does not request it. Labels are keyed by first action name,
 * axis range and parent instance ID.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace CS.GUI
{
    public class GUITutorial : MonoBehaviour
    {
        [SerializeField] private GameObject gridObject = null;
        [SerializeField] private GUIInputTutorial inputTutorialPrefab = null;
        /// <summary>
        /// The anchored x position the panel slides to when no hints are shown; startX, read in
        /// Awake, is its shown position.
        /// </summary>
        public float hiddenX = 280;

        [SerializeField] private List<TutorialLabelInfo> currentlyShow = new List<TutorialLabelInfo>();
        private Dictionary<InputActionIdentification, TutorialLabelInfo> allActionTutorials = new Dictionary<InputActionIdentification, TutorialLabelInfo>();
        private RectTransform transform;
        private float startX = -1;
        public float moveSpeed = 2.5f;

        private float showPercent;

        /// <summary>
        /// Snapshot of the visible flags in the dictionary's enumeration order, read by index in
        /// ApplyVisibleHints.
        /// </summary>
        private List<bool> LastVisibleStateTutorialInput = new List<bool>();
        public bool CanTutorialHintsBeVisible { get; set; } = true;

        void Awake()
        {
            transform = base.transform as RectTransform;
            startX = transform.anchoredPosition.x;
        }

        /// <summary>
        /// The order is required: the marks must be read for showing labels and positioning the
        /// panel before ClearHintsForNextFrame resets them.
        /// </summary>
        private void Update()
        {
            if (!CanTutorialHintsBeVisible)
            {
                return;
            }
            
            ApplyVisibleHints();

            UpdatePanelPosition();

            ClearHintsForNextFrame();
        }

        /// <summary>
        /// The target is fully shown (1) when side menus are not hidden and at least one hint is
        /// marked, otherwise 0; showPercent moves towards it by moveSpeed per second. The eased
        /// value dX picks an x between hiddenX (at 0) and startX (at 1).
        /// </summary>
        public void UpdatePanelPosition()
        {
            if (!GUIKitchen.Me.SideMenusShouldBeHidden && allActionTutorials.Any(x => x.Value.visible))
            {
                showPercent = Mathf.MoveTowards(showPercent, 1, moveSpeed * Time.unscaledDeltaTime);
            }
            else
            {
                showPercent = Mathf.MoveTowards(showPercent, 0, moveSpeed * Time.unscaledDeltaTime);
            }

            float dX = PresentationUtils.SinPow01WithMargins(showPercent, 0.6f, 0, 0.2f);
            transform.anchoredPosition = new Vector2(Mathf.Lerp(hiddenX, startX, dX), transform.anchoredPosition.y);
        }

        private void ClearHintsForNextFrame()
        {
            foreach (KeyValuePair<InputActionIdentification, TutorialLabelInfo> infoPair in allActionTutorials)
            {
                infoPair.Value.visible = false;
            }
        }
        
        private void CopyAllActionState()
        {
            LastVisibleStateTutorialInput = new List<bool>();
            
            foreach (KeyValuePair<InputActionIdentification, TutorialLabelInfo> infoPair in allActionTutorials)
            {
                LastVisibleStateTutorialInput.Add(infoPair.Value.visible);
            }
        }

        /// <summary>
        /// Each label whose flag was set this frame is shown, and each unmarked label is hidden.
        /// The snapshot taken just before the loop matches the current flags index for index.
        /// </summary>
        private void ApplyVisibleHints()
        {
            CopyAllActionState();
            int index = 0;
            foreach (var actionTutorialPair in allActionTutorials)
            {
                if (actionTutorialPair.Value.visible)
                {
                    actionTutorialPair.Value.label.Show();
                    
                }
                else if(!LastVisibleStateTutorialInput[index])
                {
                    actionTutorialPair.Value.label.Hide();
                }

                index++;
            }
            
            CopyAllActionState();
        }


        /// <summary>
        /// Only actionNames[0] identifies the hint; the other names are used only for multi-icon
        /// display. Passing no custom parent makes the grid object's instance ID part of the key.
        /// </summary>
        public void ShowActionTutorial(List<string> actionNames, string labelLocID, List<Sprite> icons, bool pressed,
            Rewired.AxisRange targetRange = Rewired.AxisRange.Full, GUIInputTutorial customPrefab = null,
            GameObject customParent = null, bool spawnAsLast = false)
        {
            if (actionNames.Count == 0) return;

            int usedParentIndex = customParent is null ? gridObject.GetInstanceID() : customParent.GetInstanceID();
            bool actionIdentificationFound = false;

            foreach (KeyValuePair<InputActionIdentification, TutorialLabelInfo> actionTutorial in allActionTutorials)
            {
                if (actionTutorial.Key.Equals(actionNames[0], targetRange, usedParentIndex))
                {
                    actionIdentificationFound = true;
                    break;
                }
            }

            // The lookup just above ensures the key is new, which Dictionary.Add needs, since it
            // throws on a duplicate key.
            if (!actionIdentificationFound)
            {
                CreateNewTutorial(actionNames[0], targetRange, customPrefab, customParent, spawnAsLast);
            }

            ShowTutorial(actionNames, targetRange, labelLocID, icons, pressed, customParent);
        }

        private void CreateNewTutorial(string actionName, Rewired.AxisRange targetRange,
            GUIInputTutorial customPrefab = null, GameObject customParent = null, bool spawnAsLast = false)
        {
            GUIInputTutorial instantiatedTutorial = null;
            
            if (customPrefab != null)
            {
                instantiatedTutorial = Instantiate(customPrefab, customParent.transform);
            }
            else
            {
                instantiatedTutorial = Instantiate(inputTutorialPrefab, gridObject.transform);
            }

            // The new label goes to the end of its parent's children when spawnAsLast is set, and
            // to the front otherwise.
            if(spawnAsLast)
            {
                instantiatedTutorial.transform.SetAsLastSibling();
            }
            else
            {
                instantiatedTutorial.transform.SetAsFirstSibling();
            }

            allActionTutorials.Add(
                key: new InputActionIdentification(actionName, targetRange, customParent?.GetInstanceID() ?? gridObject.GetInstanceID()),
                value: new TutorialLabelInfo(instantiatedTutorial, actionName));
        }

        /// <summary>
        /// Finds the label by the same key as ShowActionTutorial and marks it for this frame. The
        /// first icon, or null when the list is empty, goes to SetIcon. SetManyIcons is also called
        /// when there are at least two icons.
        /// </summary>
        private void ShowTutorial(List<string> actionNames, Rewired.AxisRange targetRange,
            string labelLocID, List<Sprite> icons, bool pressed, GameObject customParent)
        {
            TutorialLabelInfo tutorialLabelInfo = null;

            foreach (KeyValuePair<InputActionIdentification, TutorialLabelInfo> actionTutorial in allActionTutorials)
            {
                InputActionIdentification inputActionId = actionTutorial.Key;

                if (inputActionId.Equals(actionNames[0], targetRange, customParent?.GetInstanceID() ?? gridObject.GetInstanceID()))
                {
                    tutorialLabelInfo = actionTutorial.Value;
                    break;
                }
            }

            if (tutorialLabelInfo == null) return;

            tutorialLabelInfo.visible = true;
            tutorialLabelInfo.label.SetText(actionNames[0], labelLocID);
            tutorialLabelInfo.label.SetIcon(icons.Count == 0 ? null : icons[0], pressed);
            if (icons.Count > 1)
            {
                tutorialLabelInfo.label.SetManyIcons(icons, actionNames, pressed);
            }
        }
    }


    /// <summary>
    /// Key for one hint label: two entries with the same action name and range but different parent
    /// IDs are separate labels.
    /// </summary>
    struct InputActionIdentification
    {
        public string actionName;
        public Rewired.AxisRange targetRange;
        public int parentObjectID;

        public InputActionIdentification(string actionName, Rewired.AxisRange targetRange, int parentObjectID)
        {
            this.actionName = actionName;
            this.targetRange = targetRange;
            this.parentObjectID = parentObjectID;
        }

        public bool Equals(string actionName, Rewired.AxisRange targetRange, int parentObjectID)
        {
            return this.actionName == actionName && this.targetRange == targetRange &&
                   this.parentObjectID.Equals(parentObjectID);
        }
    }

    /// <summary>
    /// Pairs a spawned hint label with its action name and the per-frame visible flag that
    /// GUITutorial sets and clears.
    /// </summary>
    class TutorialLabelInfo
    {
        public GUIInputTutorial label;
        public string text;
        public bool visible;

        public TutorialLabelInfo(GUIInputTutorial label, string text)
        {
            this.label = label;
            this.text = text;
        }
    }
}
