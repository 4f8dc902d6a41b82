/*
 * A quest's item on a quests panel: its description text, and whether the quest is finished.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CS.Quests
{
    public class QuestItem : MonoBehaviour
    {
        [SerializeField]
        private Text txtDescription = null;

        public bool Finished { get; private set; }

        protected virtual void ReloadDescription(string lang = "English")
        {
            txtDescription.text = lang;
        }

        public void FinishQuest()
        {
            Finished = true;
        }
    }
}
