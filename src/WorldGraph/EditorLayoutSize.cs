/*
 * Layout sizes shared by the immediate-mode debug and editor panels.
 */
using UnityEngine;

namespace WorldGraph
{
    public static class EditorLayoutSize
    {
        public static GUILayoutOption XXL => GUILayout.Width(400f);
    }
}
