// Stand-in for UnityEngine.Collider2D, BoxCollider2D, CircleCollider2D, PhysicsMaterial2D (Unity engine): real box/circle shapes placed by offset and the transform (position, rotation, scale); used by Physics2D.
using System;

namespace UnityEngine
{
	public abstract class Collider2D : Behaviour
	{
		public bool isTrigger { get; set; }
		public Vector2 offset { get; set; }
		public PhysicsMaterial2D sharedMaterial { get; set; }

		// The body on this object or the nearest parent.
		public Rigidbody2D attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody2D body = t.GetComponent<Rigidbody2D>();
					if (body != null) return body;
				}
				return null;
			}
		}

		public Bounds bounds
		{
			get
			{
				Shape2D s = GetShape();
				Vector2 min, max;
				s.GetAabb(out min, out max);
				return new Bounds(new Vector3(s.center.x, s.center.y, s.z), new Vector3(max.x - min.x, max.y - min.y, 0f));
			}
		}


		internal abstract Shape2D GetShape();

		internal Shape2D BaseShape()
		{
			Transform t = transform;
			Vector3 c = t.TransformPoint(new Vector3(offset.x, offset.y, 0f));
			Vector3 right = t.rotation * Vector3.right;
			Vector2 ax = new Vector2(right.x, right.y);
			ax = ax.sqrMagnitude > 1e-8f ? ax.normalized : new Vector2(1f, 0f);
			Shape2D s = new Shape2D();
			s.center = new Vector2(c.x, c.y);
			s.z = c.z;
			s.axisX = ax;
			s.axisY = new Vector2(-ax.y, ax.x);
			return s;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = new Vector2(1f, 1f);

		internal override Shape2D GetShape()
		{
			Shape2D s = BaseShape();
			Vector3 ls = transform.lossyScale;
			s.half = new Vector2(Math.Abs(size.x * ls.x), Math.Abs(size.y * ls.y)) * 0.5f;
			return s;
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius { get; set; } = 0.5f;

		internal override Shape2D GetShape()
		{
			Shape2D s = BaseShape();
			Vector3 ls = transform.lossyScale;
			s.circle = true;
			s.radius = Math.Abs(radius) * Math.Max(Math.Abs(ls.x), Math.Abs(ls.y));
			return s;
		}
	}

	public class PhysicsMaterial2D : Object
	{
		/// <summary>
		/// Only bounciness is kept; Unity's PhysicsMaterial2D also has friction.
		/// </summary>
		public float bounciness { get; set; }

		public PhysicsMaterial2D(string name) { this.name = name; }
	}

	// A collider's shape in world space: a circle, or a box with unit axes and half extents.
	internal struct Shape2D
	{
		public bool circle;
		public Vector2 center;
		public float z;
		public Vector2 axisX, axisY;
		public Vector2 half;
		public float radius;

		public float MinExtent { get { return circle ? radius : Math.Min(half.x, half.y); } }

		public Vector2 ToLocal(Vector2 p)
		{
			Vector2 d = p - center;
			return new Vector2(Vector2.Dot(d, axisX), Vector2.Dot(d, axisY));
		}

		public Vector2 ToWorld(Vector2 local) { return center + axisX * local.x + axisY * local.y; }

		public bool Contains(Vector2 p)
		{
			if (circle) return (p - center).sqrMagnitude <= radius * radius;
			Vector2 l = ToLocal(p);
			return Math.Abs(l.x) <= half.x && Math.Abs(l.y) <= half.y;
		}

		public void GetAabb(out Vector2 min, out Vector2 max)
		{
			Vector2 e = circle
				? new Vector2(radius, radius)
				: new Vector2(Math.Abs(axisX.x) * half.x + Math.Abs(axisY.x) * half.y, Math.Abs(axisX.y) * half.x + Math.Abs(axisY.y) * half.y);
			min = center - e;
			max = center + e;
		}

		// Entry distance of a ray (unit direction) from outside; false if it misses within maxDistance.
		public bool Raycast(Vector2 origin, Vector2 dir, float maxDistance, out float t, out Vector2 normal)
		{
			t = 0f;
			normal = Vector2.zero;
			if (dir.sqrMagnitude < 1e-12f) return false;
			if (circle)
			{
				Vector2 m = origin - center;
				float b = Vector2.Dot(m, dir);
				float c = Vector2.Dot(m, m) - radius * radius;
				if (c > 0f && b > 0f) return false;
				float disc = b * b - c;
				if (disc < 0f) return false;
				t = Math.Max(0f, -b - (float)Math.Sqrt(disc));
				if (t > maxDistance) return false;
				normal = (origin + dir * t - center).normalized;
				return true;
			}
			Vector2 lo = ToLocal(origin);
			Vector2 ld = new Vector2(Vector2.Dot(dir, axisX), Vector2.Dot(dir, axisY));
			float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
			Vector2 n = Vector2.zero;
			for (int i = 0; i < 2; i++)
			{
				float o = i == 0 ? lo.x : lo.y, d = i == 0 ? ld.x : ld.y, h = i == 0 ? half.x : half.y;
				Vector2 axis = i == 0 ? axisX : axisY;
				if (Math.Abs(d) < 1e-9f)
				{
					if (Math.Abs(o) > h) return false;
					continue;
				}
				float tEnter = d > 0f ? (-h - o) / d : (h - o) / d;
				float tExit = d > 0f ? (h - o) / d : (-h - o) / d;
				if (tEnter > tMin) { tMin = tEnter; n = d > 0f ? -axis : axis; }
				if (tExit < tMax) tMax = tExit;
			}
			if (tMin > tMax || tMax < 0f) return false;
			t = Math.Max(0f, tMin);
			if (t > maxDistance) return false;
			normal = n;
			return true;
		}

		// Contact of a and b: normal from a to b, depth > 0 when they overlap (down to -skin when just touching).
		public static bool Collide(Shape2D a, Shape2D b, float skin, out Vector2 normal, out float depth, out Vector2 point)
		{
			normal = Vector2.zero;
			depth = 0f;
			point = Vector2.zero;
			if (a.circle && b.circle)
			{
				Vector2 d = b.center - a.center;
				float dist = d.magnitude;
				float sep = dist - a.radius - b.radius;
				if (sep > skin) return false;
				normal = dist > 1e-6f ? d / dist : new Vector2(0f, 1f);
				depth = -sep;
				point = a.center + normal * (a.radius - depth * 0.5f);
				return true;
			}
			if (a.circle)
			{
				if (!Collide(b, a, skin, out normal, out depth, out point)) return false;
				normal = -normal;
				return true;
			}
			if (b.circle)
			{
				Vector2 p = a.ToLocal(b.center);
				Vector2 q = new Vector2(Mathf.Clamp(p.x, -a.half.x, a.half.x), Mathf.Clamp(p.y, -a.half.y, a.half.y));
				Vector2 nl;
				if (q.x == p.x && q.y == p.y)
				{
					float dx = a.half.x - Math.Abs(p.x), dy = a.half.y - Math.Abs(p.y);
					if (dx < dy) { nl = new Vector2(p.x < 0f ? -1f : 1f, 0f); depth = dx + b.radius; q.x = nl.x * a.half.x; }
					else { nl = new Vector2(0f, p.y < 0f ? -1f : 1f); depth = dy + b.radius; q.y = nl.y * a.half.y; }
				}
				else
				{
					Vector2 diff = p - q;
					float dist = diff.magnitude;
					if (dist - b.radius > skin) return false;
					nl = diff / dist;
					depth = b.radius - dist;
				}
				normal = a.axisX * nl.x + a.axisY * nl.y;
				point = a.ToWorld(q);
				return true;
			}
			Vector2 dc = b.center - a.center;
			float best = float.PositiveInfinity;
			for (int i = 0; i < 4; i++)
			{
				Vector2 u = i == 0 ? a.axisX : i == 1 ? a.axisY : i == 2 ? b.axisX : b.axisY;
				float ra = a.half.x * Math.Abs(Vector2.Dot(a.axisX, u)) + a.half.y * Math.Abs(Vector2.Dot(a.axisY, u));
				float rb = b.half.x * Math.Abs(Vector2.Dot(b.axisX, u)) + b.half.y * Math.Abs(Vector2.Dot(b.axisY, u));
				float dist = Vector2.Dot(dc, u);
				float overlap = ra + rb - Math.Abs(dist);
				if (overlap < -skin) return false;
				if (overlap < best) { best = overlap; normal = dist < 0f ? -u : u; }
			}
			depth = best;
			Vector2 aMin, aMax, bMin, bMax;
			a.GetAabb(out aMin, out aMax);
			b.GetAabb(out bMin, out bMax);
			// Gives a single contact point, the centre of the overlap of the two bounding boxes;
			// Box2D, which Unity's 2D physics uses, can report two contact points for a pair of
			// boxes.
			point = (Vector2.Max(aMin, bMin) + Vector2.Min(aMax, bMax)) * 0.5f;
			return true;
		}
	}
}
