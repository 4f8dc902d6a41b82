/*
 * Opens a near-full-screen IMGUI window with texture mip-map streaming statistics and controls.
 * DrawContent draws the window while the show flag is set, plus a button that sets the flag; the
 * window's Close button clears it. The window's left column acts on the current environment
 * scene's mip-map controller and toggles force-loading of all textures. Its right column reads
 * Unity's quality and texture streaming figures.
 */
using System;
using UnityEngine;

namespace DebugOptions 
{
    public class MipMapStreamingDebug : ToolDebugBase
{
    public override GameState ContentState => GameState.Shelter;
    public override string DebugName => "MipMaps";

    /// <summary>
    /// The rect is computed from the screen size once, when the panel is constructed. The Width and
    /// Height options passed with the window are recomputed every frame.
    /// </summary>
    private Rect streamingMipMasDebugWindow = new Rect(15f, 15f, Screen.width - 15, Screen.height - 15);
    private bool showStreamingMipMapsDebugWindow = false;

    public override void DrawContent()
    {
        if (showStreamingMipMapsDebugWindow)
        {
            // GUILayout.Window returns the rect after layout and dragging. Storing it back lets
            // the window keep its position across frames. The box style gets a black background
            // while the window is active.
            this.streamingMipMasDebugWindow = GUILayout.Window(0, this.streamingMipMasDebugWindow, new GUI.WindowFunction(this.DrawStreamingMipMapsWindow), "(Texture) default", new GUIStyle("box")
            {
                active = new GUIStyleState
                {
                    background = Texture2D.blackTexture
                }
            }, new GUILayoutOption[]
            {
                GUILayout.Width(Screen.width - 30),
                GUILayout.Height(Screen.height - 30)
            });
        }
        
        // The button stays drawn while the window is open, and pressing it again leaves the flag
        // true.
        if (GUILayout.Button("Streaming mip maps debug"))
        {
            this.showStreamingMipMapsDebugWindow = true;
        }
    }

    private void DrawStreamingMipMapsWindow(int id)
    {
        // The controller is looked up on every window draw, so it follows whichever environment
        // scene is current.
        var sceneMipMapsController = Game.CurrentShelterGameService.EnvironmentSceneService.CurrentEnvironmentSceneData.SceneMipMapsController;
        GUILayout.BeginHorizontal(Array.Empty<GUILayoutOption>());
        // The left column of controls takes half of the window's width.
        GUILayout.BeginVertical("box", new GUILayoutOption[]
        {
                GUILayout.Width((Screen.width - 30) / 2f)
        });
        if (GUILayout.Button("Close", Array.Empty<GUILayoutOption>()))
        {
            this.showStreamingMipMapsDebugWindow = false;
        }
        if (GUILayout.Button("Clear requested mipmaps", Array.Empty<GUILayoutOption>()))
        {
            sceneMipMapsController.ClearRequestedMipMapLevel();
        }
        // The caption shows the current value of the global Texture.streamingTextureForceLoadAll,
        // and clicking inverts it for all streamed textures.
        if (GUILayout.Button(string.Format("Force load all mip maps: {0}", Texture.streamingTextureForceLoadAll), Array.Empty<GUILayoutOption>()))
        {
            Texture.streamingTextureForceLoadAll = !Texture.streamingTextureForceLoadAll;
        }

        GUILayout.BeginHorizontal(Array.Empty<GUILayoutOption>());
        // This draws one button per level, from 0 up to the maximum level reduction inclusive.
        // With a maximum of 2 there are buttons 0, 1 and 2, and the clicked index goes to
        // RequestMipMapLevel.
        for (int i = 0; i <= QualitySettings.streamingMipmapsMaxLevelReduction; i++)
        {
            if (GUILayout.Button(string.Format("{0}", i), Array.Empty<GUILayoutOption>()))
            {
                sceneMipMapsController.RequestMipMapLevel(i, null);
            }
        }
        GUILayout.EndHorizontal();

        GUILayout.EndVertical();

        // The right column is read-only and refreshes every frame from Unity's static quality and
        // texture properties.
        GUILayout.BeginVertical("box", Array.Empty<GUILayoutOption>());
        GUILayout.Label(string.Format("Supports mip map streaming: {0}", SystemInfo.supportsMipStreaming), Array.Empty<GUILayoutOption>());
        GUILayout.Label(string.Format("Streaming mip maps active: {0}", QualitySettings.streamingMipmapsActive), Array.Empty<GUILayoutOption>());
        GUILayout.Label(string.Format("Streaming mip maps max level reduction: {0}", QualitySettings.streamingMipmapsMaxLevelReduction), Array.Empty<GUILayoutOption>());
        GUILayout.Label(string.Format("Streaming mip maps all cameras: {0}", QualitySettings.streamingMipmapsAddAllCameras), Array.Empty<GUILayoutOption>());
        GUILayout.Label(string.Format("Streaming mip maps renderers per frame: {0}", QualitySettings.streamingMipmapsRenderersPerFrame), Array.Empty<GUILayoutOption>());
        GUILayout.Label(string.Format("Streaming mip maps file IO requests: {0}", QualitySettings.streamingMipmapsMaxFileIORequests), Array.Empty<GUILayoutOption>());
        GUILayout.Label("Current texture memory: " + HumanReadableSize(Texture.currentTextureMemory), Array.Empty<GUILayoutOption>());
        GUILayout.Label("Desired texture memory: " + HumanReadableSize(Texture.desiredTextureMemory), Array.Empty<GUILayoutOption>());
        GUILayout.Label("Target texture memory: " + HumanReadableSize(Texture.targetTextureMemory), Array.Empty<GUILayoutOption>());
        GUILayout.Label("Total texture memory: " + HumanReadableSize(Texture.totalTextureMemory), Array.Empty<GUILayoutOption>());
        GUILayout.Label("Non streaming texture memory: " + HumanReadableSize(Texture.nonStreamingTextureMemory), Array.Empty<GUILayoutOption>());
        GUILayout.Label(string.Format("Streaming texture count: {0}", Texture.streamingTextureCount), Array.Empty<GUILayoutOption>());
        GUILayout.Label(string.Format("Streaming renderer count: {0}", Texture.streamingRendererCount), Array.Empty<GUILayoutOption>());
        GUILayout.Label(string.Format("Streaming mip map upload count: {0}", Texture.streamingMipmapUploadCount), Array.Empty<GUILayoutOption>());
        GUILayout.Label(string.Format("Streaming texture loading count: {0}", Texture.streamingTextureLoadingCount), Array.Empty<GUILayoutOption>());
        GUILayout.Label(string.Format("Non streaming texture count: {0}", Texture.nonStreamingTextureCount), Array.Empty<GUILayoutOption>());
        GUILayout.EndVertical();
        
        GUILayout.EndHorizontal();

        // Converts a byte count to mebibytes with one decimal. For example, 3,145,728 becomes
        // "3.0M" and 1,572,864 becomes "1.5M".
        string HumanReadableSize(ulong size)
        {
            return string.Format("{0:0.0}M", size / 1024f / 1024f);
        }
    }
}
}
