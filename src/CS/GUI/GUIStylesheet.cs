/*
 * The colours that the interface gives to normal, highlighted and wrong values.
 */
using UnityEngine;

namespace CS.GUI
{
    public class GUIStylesheet : ScriptableObject
    {
        public Color normalColor = Color.white;
        public Color highlightColor = Color.white;
        public Color errorColor = Color.white;
    }
}
