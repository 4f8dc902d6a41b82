/*
 * Holds the place of the phone (PhoneController.cs, in the not-yet-joined list) for its callers
 * until the phone UI joins the build; then this file is deleted. No phone exists until then, so Me
 * stays null.
 */
using UnityEngine;

namespace Baking.GUI.PhoneUI
{
    public class PhoneController : MonoBehaviour
    {
        public static PhoneController Me { get; private set; }

        public void ToggleVisible(bool visible)
        {
        }
    }
}
