/*
 * Stand-in for the engine's particle systems: a system keeps its start colour, its colour gradients
 * over lifetime and by speed, and whether it emits; after Play it counts as playing for its
 * duration. No particle is simulated or drawn.
 */
using System;

namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		[SerializeField] private float m_Duration = 1f;
		[SerializeField] private Color m_StartColor = Color.white;
		[SerializeField] private GradientColorKey[] m_ColorOverLifetimeKeys = { new GradientColorKey(Color.white, 0f) };
		[SerializeField] private GradientColorKey[] m_ColorBySpeedKeys = { new GradientColorKey(Color.white, 0f) };
		[SerializeField] private bool m_EmissionEnabled = true;
		private float playedAt = float.NegativeInfinity;

		public bool isPlaying => Time.time < playedAt + m_Duration;

		public MainModule main => new MainModule(this);
		public ColorOverLifetimeModule colorOverLifetime => new ColorOverLifetimeModule(this);
		public ColorBySpeedModule colorBySpeed => new ColorBySpeedModule(this);
		public EmissionModule emission => new EmissionModule(this);

		/// <summary>
		/// Plays the system and the systems under it.
		/// </summary>
		public void Play()
		{
			foreach (ParticleSystem system in GetComponentsInChildren<ParticleSystem>())
				system.playedAt = Time.time;
		}

		/// <summary>
		/// Stops the system and the systems under it.
		/// </summary>
		public void Stop()
		{
			foreach (ParticleSystem system in GetComponentsInChildren<ParticleSystem>())
				system.playedAt = float.NegativeInfinity;
		}

		public struct MainModule
		{
			private readonly ParticleSystem system;
			internal MainModule(ParticleSystem system) { this.system = system; }

			public float duration { get => system.m_Duration; set => system.m_Duration = value; }
			public MinMaxGradient startColor { get => system.m_StartColor; set => system.m_StartColor = value.color; }
		}

		public struct ColorOverLifetimeModule
		{
			private readonly ParticleSystem system;
			internal ColorOverLifetimeModule(ParticleSystem system) { this.system = system; }

			public MinMaxGradient color
			{
				get => new Gradient { colorKeys = system.m_ColorOverLifetimeKeys };
				set => system.m_ColorOverLifetimeKeys = value.gradient.colorKeys;
			}
		}

		public struct ColorBySpeedModule
		{
			private readonly ParticleSystem system;
			internal ColorBySpeedModule(ParticleSystem system) { this.system = system; }

			public MinMaxGradient color
			{
				get => new Gradient { colorKeys = system.m_ColorBySpeedKeys };
				set => system.m_ColorBySpeedKeys = value.gradient.colorKeys;
			}
		}

		public struct EmissionModule
		{
			private readonly ParticleSystem system;
			internal EmissionModule(ParticleSystem system) { this.system = system; }

			public bool enabled { get => system.m_EmissionEnabled; set => system.m_EmissionEnabled = value; }
		}

		public struct MinMaxGradient
		{
			public Color color { get; set; }
			public Gradient gradient { get; set; }

			public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient { color = color };
			public static implicit operator MinMaxGradient(Gradient gradient) => new MinMaxGradient { gradient = gradient };
		}
	}

	[Serializable]
	public struct GradientColorKey
	{
		public Color color;
		public float time;

		public GradientColorKey(Color color, float time) { this.color = color; this.time = time; }
	}

	/// <summary>
	/// Its colour keys are copied in and out, as in the engine.
	/// </summary>
	public class Gradient
	{
		private GradientColorKey[] keys = new GradientColorKey[0];

		public GradientColorKey[] colorKeys
		{
			get => (GradientColorKey[])keys.Clone();
			set => keys = (GradientColorKey[])value.Clone();
		}
	}
}
