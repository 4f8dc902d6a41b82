/*
 * Stand-in for the engine's texture streaming figures and settings: the quality settings of mip-map
 * streaming keep what is set on them (from the engine's defaults), the force-load flag is kept, and
 * since the stand-in loads no texture on a graphics device, mip streaming is unsupported and the
 * texture memory and counts stay zero.
 */
namespace UnityEngine
{
	public partial class Texture
	{
		public static bool streamingTextureForceLoadAll { get; set; }
		public static ulong currentTextureMemory => 0;
		public static ulong desiredTextureMemory => 0;
		public static ulong targetTextureMemory => 0;
		public static ulong totalTextureMemory => 0;
		public static ulong nonStreamingTextureMemory => 0;
		public static ulong streamingTextureCount => 0;
		public static ulong streamingRendererCount => 0;
		public static ulong streamingMipmapUploadCount => 0;
		public static ulong streamingTextureLoadingCount => 0;
		public static ulong nonStreamingTextureCount => 0;
	}

	public class Texture2D : Texture
	{
		public static Texture2D blackTexture { get; } = new Texture2D { name = "BlackTexture" };
	}

	public static class QualitySettings
	{
		public static bool streamingMipmapsActive { get; set; }
		public static bool streamingMipmapsAddAllCameras { get; set; } = true;
		public static int streamingMipmapsMaxLevelReduction { get; set; } = 2;
		public static int streamingMipmapsRenderersPerFrame { get; set; } = 512;
		public static int streamingMipmapsMaxFileIORequests { get; set; } = 1024;
	}

	public static class SystemInfo
	{
		public static bool supportsMipStreaming => false;
	}
}
