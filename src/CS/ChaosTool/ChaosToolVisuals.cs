/*
 * The visuals of a chaos tool, with the cursor shown while it is held.
 */
using UnityEngine;

namespace CS.ChaosTool
{
    public class ChaosToolVisuals : MonoBehaviour
    {
        public bool CursorEnabled;
        public CustomCursor Cursor;
    }
}
