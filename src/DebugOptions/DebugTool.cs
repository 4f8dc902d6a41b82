/*
 * The game's debug tool: it lists the debug panels and, with the immediate-mode GUI, draws a button
 * for each panel offered in the current game state (one of its content states). A pressed button
 * opens that panel (or closes it when open), and the open panel draws its content below while it
 * is offered.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DebugOptions
{
    public class DebugTool : MonoBehaviour
    {
        private List<ToolDebugBase> panels;
        private ToolDebugBase openPanel;

        private void Awake()
        {
            panels = new List<ToolDebugBase> { new HoverDebug(), new InputDebug(), new IntercomeDebug(), new MipMapStreamingDebug() };
        }

        private void OnGUI()
        {
            GameState state = GameManager.Me.GameState;
            foreach (ToolDebugBase panel in panels)
            {
                if (IsOffered(panel, state) && GUILayout.Button(panel.DebugName))
                {
                    openPanel = openPanel == panel ? null : panel;
                }
            }

            if (openPanel != null && IsOffered(openPanel, state))
            {
                openPanel.DrawContent();
            }
        }

        private static bool IsOffered(IContentDebugOptions panel, GameState state)
        {
            return state == GameState.Menu ? panel.AvailableInMenu : (panel.ContentState & state) != 0;
        }
    }
}
