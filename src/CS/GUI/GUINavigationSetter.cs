/*
 * Gives its selectable explicit gamepad navigation to the nearest shown selectable of the given
 * ones in each direction; UpdateNavigation re-aims it as they are shown and hidden.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace CS.GUI
{
    public class GUINavigationSetter : MonoBehaviour
    {
        [SerializeField] private List<Selectable> up = new List<Selectable>();
        [SerializeField] private List<Selectable> down = new List<Selectable>();
        [SerializeField] private List<Selectable> left = new List<Selectable>();
        [SerializeField] private List<Selectable> right = new List<Selectable>();

        public void UpdateNavigation()
        {
            Selectable selectable = GetComponent<Selectable>();
            selectable.navigation = new Navigation
            {
                mode = Navigation.Mode.Explicit,
                selectOnUp = FirstShown(up),
                selectOnDown = FirstShown(down),
                selectOnLeft = FirstShown(left),
                selectOnRight = FirstShown(right)
            };
        }

        private static Selectable FirstShown(List<Selectable> candidates)
        {
            return candidates.FirstOrDefault(candidate => candidate != null && candidate.gameObject.activeInHierarchy);
        }
    }
}
