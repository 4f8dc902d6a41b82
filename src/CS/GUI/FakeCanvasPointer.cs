/*
 * Gamepad stand-in for the pointer on canvases: the vertical stick scrolls a scroll bar at the
 * given speed (in scroll bar lengths a second).
 */
using UnityEngine;
using UnityEngine.UI;

namespace CS.GUI
{
    public static class FakeCanvasPointer
    {
        public static void ControlVerticalScroll(Scrollbar scrollbar, float speed)
        {
            scrollbar.value += Game.Input.CameraVertical.GetAxis() * speed * Time.unscaledDeltaTime;
        }
    }
}
