// Stand-in for UnityEngine.Renderer, SpriteRenderer, Sprite, TrailRenderer (Unity engine): inert holders (nothing is drawn); bounds are real, from the sprite's size and the transform, and never zero.
using System;

namespace UnityEngine
{
	public class Renderer : Component
	{
		bool m_Enabled = true;
		Material m_Material;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public int sortingOrder { get; set; }
		public string sortingLayerName { get; set; } = "Default";

		// As in Unity: the first read gives this renderer its own copy of the shared material.
		public Material material
		{
			get
			{
				if (m_Material == null || !ReferenceEquals(m_Material.m_Owner, this))
				{
					m_Material = m_Material != null ? new Material(m_Material) : new Material((Shader)null);
					m_Material.m_Owner = this;
				}
				return m_Material;
			}
			set { m_Material = value; }
		}

		// The drawn rectangle in local units (centre and size); a unit square unless a sprite says otherwise.
		internal virtual Rect LocalRect { get { return new Rect(-0.5f, -0.5f, 1f, 1f); } }

		public Bounds bounds
		{
			get
			{
				Rect r = LocalRect;
				Transform t = transform;
				Vector3 p0 = t.TransformPoint(new Vector3(r.xMin, r.yMin, 0f));
				Bounds b = new Bounds(p0, Vector3.zero);
				b.Encapsulate(t.TransformPoint(new Vector3(r.xMax, r.yMin, 0f)));
				b.Encapsulate(t.TransformPoint(new Vector3(r.xMin, r.yMax, 0f)));
				b.Encapsulate(t.TransformPoint(new Vector3(r.xMax, r.yMax, 0f)));
				Vector3 size = b.size;
				b.size = new Vector3(Math.Max(size.x, 0.0001f), Math.Max(size.y, 0.0001f), size.z);
				return b;
			}
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;

		internal override Rect LocalRect
		{
			get
			{
				if (sprite == null) return base.LocalRect;
				Bounds b = sprite.bounds;
				return new Rect(b.min.x, b.min.y, b.size.x, b.size.y);
			}
		}
	}

	public class TrailRenderer : Renderer
	{
		public float time { get; set; } = 5f;
	}

	public class Sprite : Object
	{
		// Size in world units; 1x1 unless set or created otherwise.
		public Vector2 size { get; set; } = new Vector2(1f, 1f);
		// Pivot as a fraction of the size (0.5, 0.5 is the centre).
		public Vector2 normalizedPivot { get; set; } = new Vector2(0.5f, 0.5f);

		public Bounds bounds
		{
			get
			{
				Vector2 s = size;
				return new Bounds(new Vector3((0.5f - normalizedPivot.x) * s.x, (0.5f - normalizedPivot.y) * s.y, 0f), new Vector3(s.x, s.y, 0f));
			}
		}

		// Blank art of a given size in world units.
		public static Sprite Create(float width, float height)
		{
			Sprite s = new Sprite();
			s.size = new Vector2(width, height);
			return s;
		}
	}
}
