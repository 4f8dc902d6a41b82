/*
 * Keeps one panel instance reachable through the static Me property and turns each daily quest
 * into an item in the panel. DisplayQuest shows the panel if it is hidden and creates an item from
 * the prefab under content. It then initialises the item with the quest, stores the item on the
 * quest as its UIRepresentation and records it in questItems. ClearPanel later destroys every
 * recorded item. Me is assigned from the constructor, or found by a scene search when unset.
 */
using System.Collections.Generic;

using UnityEngine;


using CS.Quests;

namespace CS.DailyQuests
{
    /// <summary>
    /// Class responsible for containing quests references.
    /// </summary>
    public class DailyQuestsPanel : MonoBehaviour
    {
        public static DailyQuestsPanel Me
        {
            get
            {
                // Unity's overloaded == also treats a destroyed object as null, so a destroyed
                // panel triggers a fresh scene search instead of being returned.
                if (me == null)
                {
                    me = FindObjectOfType<DailyQuestsPanel>();
                }

                return me;
            }
            set
            {
                me = value;
            }
        }
        private static DailyQuestsPanel me;

        [SerializeField]
        private QuestItem questPrefab;

        [SerializeField]
        private RectTransform content;

        private List<QuestItem> questItems = new List<QuestItem>();
        private List<GameObject> separators = new List<GameObject>();

        public DailyQuestsPanel()
        {
            Me = this;
        }

        /// <summary>
        /// Toggle(bool visible)
        /// - changes onj state to visible or not
        /// </summary>
        /// <param name="visible"></param>
        public void Toggle(bool visible)
        {
            // Calls SetActive only when the state really changes, so asking for the state the
            // panel already has does nothing.
            if (gameObject.activeSelf != visible)
            {
                gameObject.SetActive(visible);
            }
        }

        /// <summary>
        /// DisplayQuest(BaseDailyQuest quest)
        /// - creates UI representation of a quest
        /// </summary>
        public void DisplayQuest(BaseDailyQuest quest)
        {
            if (!gameObject.activeSelf)
            {
                Toggle(true);
            }

            //Add quest to UI Representation
            var item = (DQStandardQuestItem)Instantiate(questPrefab, content);

            // Relies on the cast just above, which throws InvalidCastException if the prefab is
            // some other kind of QuestItem. The item is stored on the quest because
            // InverseCompletionDailyQuest calls FinishQuest on it.
            item.Init(quest);
            quest.UIRepresentation = item;
            questItems.Add(item);
        }

        /// <summary>
        /// ClearPanel()
        /// - destroys all generated gameobjects.
        /// </summary>
        public void ClearPanel()
        {
            for (int i = 0; i < questItems.Count; i++)
            {
                Destroy(questItems[i].gameObject);
            }

            // Emptying the list after destroying the items stops a later ClearPanel from
            // destroying the same objects twice. The panel itself stays visible.
            questItems.Clear();
        }
    }
}
