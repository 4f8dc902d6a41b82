/*
 * Plays the "UIClick" sound through Master Audio whenever the event system submits the GameObject
 * this component is on.
 */
using UnityEngine.EventSystems;
using DarkTonic.MasterAudio;

namespace CS.GUI
{
    public class GUISounds : UnityEngine.MonoBehaviour, ISubmitHandler
    {
        public void OnSubmit(BaseEventData eventData)
        {
            MasterAudio.PlaySound("UIClick");
        }
    }
}
