/*
 * Scrolls a scrollbar from the scroll input, as the pointer would over the canvas: speed is the
 * share of the bar scrolled per unit of input a second.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CS.GUI
{
    public static class FakeCanvasPointer
    {
        public static void ControlVerticalScroll(Scrollbar scrollbar, float speed)
        {
            scrollbar.value += Game.Input.Scroll.GetAxis() * speed * Time.unscaledDeltaTime;
        }
    }
}
