// Stand-in for Unity's built-in components and assets (Renderer, SpriteRenderer, Camera, Canvas, ParticleSystem,
// AudioSource, Collider2D, BoxCollider2D, Rigidbody2D, Sprite, AudioClip, TextAsset): nothing is drawn or played,
// the members hold state only. Trigger overlap of box colliders is checked by Engine.Step.
namespace UnityEngine
{
	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
	}

	/// <summary>
	/// bytes gives an empty array unless m_Bytes is set; in Unity it gives the raw contents of the
	/// asset file.
	/// </summary>
	public class TextAsset : Object
	{
		internal byte[] m_Bytes = new byte[0];

		public byte[] bytes
		{
			get { return m_Bytes; }
		}
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public int sortingOrder { get; set; }
		public string sortingLayerName { get; set; } = "Default";
	}

	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	/// <summary>
	/// Unlike Unity's Camera, this one has no members, so there is no Camera.main and no
	/// screen-to-world conversion.
	/// </summary>
	public sealed class Camera : Behaviour
	{
	}

	[RequireComponent(typeof(RectTransform))]
	public sealed class Canvas : Behaviour
	{
		public string sortingLayerName { get; set; } = "Default";
	}

	public sealed class ParticleSystem : Component
	{
		internal bool m_Loop = true;
		internal float m_Duration = 5f;

		public MainModule main
		{
			get { return new MainModule(this); }
		}

		public void Play()
		{
		}

		public void Play(bool withChildren)
		{
		}

		public void Stop()
		{
		}

		public void Stop(bool withChildren)
		{
		}

		public struct MainModule
		{
			readonly ParticleSystem m_System;

			internal MainModule(ParticleSystem system)
			{
				m_System = system;
			}

			public bool loop
			{
				get { return m_System.m_Loop; }
				set { m_System.m_Loop = value; }
			}

			public float duration
			{
				get { return m_System.m_Duration; }
				set { m_System.m_Duration = value; }
			}
		}
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;

		public void Play()
		{
		}

		public void PlayOneShot(AudioClip clip)
		{
		}

		public void Stop()
		{
		}
	}

	public class Collider2D : Behaviour
	{
		internal int m_Id;

		public bool isTrigger { get; set; }
		public Vector2 offset { get; set; }
	}

	public sealed class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = Vector2.one;
	}

	public sealed class Rigidbody2D : Component
	{
		public bool isKinematic { get; set; }
		public float gravityScale { get; set; } = 1f;
	}
}
