/*
 * The hint window of the kitchen's interface: it listens for every one-time hint that Hintorial
 * raises and shows the hint's title and description until it is closed.
 */
using System;
using LanleTix;
using TMPro;
using UnityEngine;

namespace CS.GUI
{
    public class GUIHintorial : MonoBehaviour
    {
        [SerializeField] private GameObject panel;
        [SerializeField] private TMP_Text title;
        [SerializeField] private TMP_Text description;

        private void Awake()
        {
            foreach (HintorialType type in Enum.GetValues(typeof(HintorialType)))
            {
                Singleton<Hintorial>.Me.Register(type, Show);
            }
        }

        public void Show(HintorialArgs args)
        {
            title.text = Localization.Get(args.titleKey);
            description.text = Localization.Get(args.descriptionKey);
            panel.SetActive(true);
        }

        public void Hide()
        {
            panel.SetActive(false);
        }
    }
}
