/*
 * Stand-in for the engine's rendering components: a renderer keeps its material (its own copy of the
 * shared one once asked for it), a material its colours and floats (a material asset with a data file
 * starts with the colours saved in it), and a renderer reports its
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
			{
				colors = new System.Collections.Generic.Dictionary<string, Color>(source.colors);
				m_Colors = source.m_Colors;
				floats = new System.Collections.Generic.Dictionary<string, float>(source.floats);
			}
		}

		private System.Collections.Generic.Dictionary<string, Color> colors = new System.Collections.Generic.Dictionary<string, Color>();

		public void SetColor(string name, Color value) => colors[name] = value;
		public Color GetColor(string name) => colors.TryGetValue(name, out Color value) ? value : m_Colors.Find(saved => saved.name == name)?.value ?? Color.black;

		[System.Serializable]
		public class SavedColor
		{
			public string name;
			public Color value;
		}

		[SerializeField] private System.Collections.Generic.List<SavedColor> m_Colors = new System.Collections.Generic.List<SavedColor>();

		private System.Collections.Generic.Dictionary<string, float> floats = new System.Collections.Generic.Dictionary<string, float>();

		public void SetFloat(string name, float value) => floats[name] = value;
		public float GetFloat(string name) => floats.TryGetValue(name, out float value) ? value : 0f;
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
		[SerializeField] private Material m_Material;
		private bool ownMaterial;

		public Material material
		{
			get
			{
				if (!ownMaterial && m_Material != null)
				{
					m_Material = new Material(m_Material);
					ownMaterial = true;
				}
				return m_Material;
			}
			set
			{
				m_Material = value;
				ownMaterial = true;
			}
		}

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
