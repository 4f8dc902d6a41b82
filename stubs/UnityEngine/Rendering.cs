/*
 * Stand-in for the engine's rendering components: a renderer keeps its material and reports its
 * bounds from the object's box collider, or a unit box at its position; a camera keeps its settings
 * and gives the ray through a screen point along its forward axis. Nothing is drawn.
 */
namespace UnityEngine
{
	public class Material : Object
	{
		public Material() { }
		public Material(Material source)
		{
			name = source?.name;
			if (source != null)
				colors = new System.Collections.Generic.Dictionary<string, Color>(source.colors);
		}

		private System.Collections.Generic.Dictionary<string, Color> colors = new System.Collections.Generic.Dictionary<string, Color>();

		public void SetColor(string name, Color value) => colors[name] = value;
		public Color GetColor(string name) => colors.TryGetValue(name, out Color value) ? value : Color.black;
	}

	public partial class Texture : Object { }

	public class Light : Behaviour
	{
		public float intensity { get; set; } = 1f;
	}

	/// <summary>
	/// The scene's ambient colours.
	/// </summary>
	public static class RenderSettings
	{
		public static Color ambientSkyColor { get; set; }
		public static Color ambientEquatorColor { get; set; }
		public static Color ambientGroundColor { get; set; }
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public Material material { get; set; }

		public Bounds bounds
		{
			get
			{
				BoxCollider box = GetComponent<BoxCollider>();
				return box != null ? box.bounds : new Bounds(transform.position, transform.lossyScale);
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public struct Ray
	{
		public Vector3 origin { get; set; }
		public Vector3 direction { get; set; }

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}

		public Vector3 GetPoint(float distance) => origin + direction * distance;
	}

	public class Camera : Behaviour
	{
		public static Camera main => Object.FindObjectOfType<Camera>();

		public Ray ScreenPointToRay(Vector3 position) => new Ray(transform.position, transform.forward);
	}
}
