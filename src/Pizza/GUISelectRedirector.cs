/*
 * A selectable that passes its selection on: gamepad navigation that lands on it selects its
 * redirection target instead.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Pizza
{
    public class GUISelectRedirector : Selectable
    {
        public GameObject RedirectionTarget { get; set; }

        private void Update()
        {
            if (RedirectionTarget != null && EventSystem.current.currentSelectedGameObject == gameObject)
            {
                EventSystem.current.SetSelectedGameObject(RedirectionTarget);
            }
        }
    }
}
