/*
 * The fold of a hover panel: folded open it shows its extra content, folded shut it hides it; each
 * refresh redraws that and tells the listeners.
 */
using System;
using UnityEngine;

namespace CS.GUI
{
    public class HoverFold : MonoBehaviour
    {
        [SerializeField] private GameObject foldedContent;

        public event Action Refreshing;

        public bool Fold { get; set; } = true;

        public void ChangeFold()
        {
            Fold = !Fold;
            Refresh();
        }

        public void Refresh()
        {
            foldedContent.SetActive(Fold);
            Refreshing?.Invoke();
        }
    }
}
