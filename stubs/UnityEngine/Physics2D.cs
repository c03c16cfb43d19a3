// Stand-in for UnityEngine.Physics2D (Unity engine): real plain 2D physics (velocity, gravity, drag, push-out and bounce, collision/trigger Enter/Stay/Exit messages), point/ray/line queries with layer masks and the layer collision matrix. No joints, no friction.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics2D
	{
		public const int DefaultRaycastLayers = -5;

		public static Vector2 gravity { get; set; } = new Vector2(0f, -9.81f);
		public static bool queriesHitTriggers { get; set; } = true;
		public static bool queriesStartInColliders { get; set; } = true;
		// Below this approach speed contacts do not bounce (as Box2D's threshold).
		public static float velocityThreshold { get; set; } = 1f;

		const float Skin = 0.005f;
		const int MaxSubsteps = 16;

		static readonly int[] s_IgnoreMasks = new int[32];
		static List<Contact> s_Contacts = new List<Contact>();

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
		{
			// A layer outside 0 to 31 throws IndexOutOfRangeException from the array or shifts to
			// the wrong bit here, whereas Unity checks the range itself.
			if (ignore) { s_IgnoreMasks[layer1] |= 1 << layer2; s_IgnoreMasks[layer2] |= 1 << layer1; }
			else { s_IgnoreMasks[layer1] &= ~(1 << layer2); s_IgnoreMasks[layer2] &= ~(1 << layer1); }
		}

		public static bool GetIgnoreLayerCollision(int layer1, int layer2) { return (s_IgnoreMasks[layer1] & (1 << layer2)) != 0; }

		// ---------- queries ----------

		public static Collider2D OverlapPoint(Vector2 point, int layerMask = DefaultRaycastLayers, float minDepth = float.NegativeInfinity, float maxDepth = float.PositiveInfinity)
		{
			Collider2D[] all = OverlapPointAll(point, layerMask, minDepth, maxDepth);
			return all.Length > 0 ? all[0] : null;
		}

		// Colliders containing the point, nearest the camera (smallest z) first.
		public static Collider2D[] OverlapPointAll(Vector2 point, int layerMask = DefaultRaycastLayers, float minDepth = float.NegativeInfinity, float maxDepth = float.PositiveInfinity)
		{
			List<KeyValuePair<float, Collider2D>> found = new List<KeyValuePair<float, Collider2D>>();
			foreach (Collider2D c in QueryColliders(layerMask))
			{
				Shape2D s = c.GetShape();
				if (s.z < minDepth || s.z > maxDepth || !s.Contains(point)) continue;
				found.Add(new KeyValuePair<float, Collider2D>(s.z, c));
			}
			SortStable(found);
			Collider2D[] result = new Collider2D[found.Count];
			for (int i = 0; i < found.Count; i++) result[i] = found[i].Value;
			return result;
		}

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, float minDepth = float.NegativeInfinity, float maxDepth = float.PositiveInfinity)
		{
			List<RaycastHit2D> hits = CastAll(origin, direction, distance, layerMask, minDepth, maxDepth);
			return hits.Count > 0 ? hits[0] : new RaycastHit2D();
		}

		public static int RaycastNonAlloc(Vector2 origin, Vector2 direction, RaycastHit2D[] results, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			return Fill(CastAll(origin, direction, distance, layerMask, float.NegativeInfinity, float.PositiveInfinity), results);
		}

		public static int LinecastNonAlloc(Vector2 start, Vector2 end, RaycastHit2D[] results, int layerMask = DefaultRaycastLayers)
		{
			return RaycastNonAlloc(start, end - start, results, (end - start).magnitude, layerMask);
		}

		// A 3D ray against the 2D colliders, each lying in the plane z = its transform's z; nearest first.
		public static int GetRayIntersectionNonAlloc(Ray ray, RaycastHit2D[] results, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			List<RaycastHit2D> hits = new List<RaycastHit2D>();
			Vector3 o = ray.origin, d = ray.direction;
			if (Math.Abs(d.z) > 1e-6f)
			{
				foreach (Collider2D c in QueryColliders(layerMask))
				{
					Shape2D s = c.GetShape();
					float t = (s.z - o.z) / d.z;
					if (t < 0f || t > distance) continue;
					Vector3 p = o + d * t;
					if (!s.Contains(new Vector2(p.x, p.y))) continue;
					RaycastHit2D hit = new RaycastHit2D();
					hit.collider = c;
					hit.point = new Vector2(p.x, p.y);
					hit.distance = t;
					hits.Add(hit);
				}
			}
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return Fill(hits, results);
		}

		static List<RaycastHit2D> CastAll(Vector2 origin, Vector2 direction, float distance, int layerMask, float minDepth, float maxDepth)
		{
			List<RaycastHit2D> hits = new List<RaycastHit2D>();
			Vector2 dir = direction.sqrMagnitude > 1e-12f ? direction.normalized : Vector2.zero;
			foreach (Collider2D c in QueryColliders(layerMask))
			{
				Shape2D s = c.GetShape();
				if (s.z < minDepth || s.z > maxDepth) continue;
				float t;
				Vector2 n;
				if (s.Contains(origin))
				{
					if (!queriesStartInColliders) continue;
					t = 0f;
				}
				else if (!s.Raycast(origin, dir, distance, out t, out n)) continue;
				// Only the collider, point and distance are set; the normal computed by
				// Shape2D.Raycast is not stored, so hit.normal stays at its default, whereas Unity
				// reports the surface normal (the reverse of the direction for a start inside a
				// collider).
				RaycastHit2D hit = new RaycastHit2D();
				hit.collider = c;
				hit.point = origin + dir * t;
				hit.distance = t;
				hits.Add(hit);
			}
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits;
		}

		static int Fill(List<RaycastHit2D> hits, RaycastHit2D[] results)
		{
			int n = Math.Min(hits.Count, results.Length);
			for (int i = 0; i < n; i++) results[i] = hits[i];
			return n;
		}

		static IEnumerable<Collider2D> QueryColliders(int layerMask)
		{
			foreach (Collider2D c in Object.FindAllLive<Collider2D>(false))
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				if (c.isTrigger && !queriesHitTriggers) continue;
				yield return c;
			}
		}

		static void SortStable(List<KeyValuePair<float, Collider2D>> list)
		{
			for (int i = 1; i < list.Count; i++)
			{
				KeyValuePair<float, Collider2D> item = list[i];
				int j = i - 1;
				while (j >= 0 && list[j].Key > item.Key) { list[j + 1] = list[j]; j--; }
				list[j + 1] = item;
			}
		}

		// ---------- simulation ----------

		class Contact
		{
			public Collider2D a, b;
			public Rigidbody2D bodyA, bodyB;
			public GameObject goA, goB;
			public bool trigger;
			public Vector2 normal, point, relativeVelocity;

			public bool Same(Collider2D x, Collider2D y)
			{
				return (ReferenceEquals(a, x) && ReferenceEquals(b, y)) || (ReferenceEquals(a, y) && ReferenceEquals(b, x));
			}
		}

		// One physics step of dt seconds (scaled by Time.timeScale), called by the frame loop after FixedUpdate.
		internal static void Simulate(float dt)
		{
			float h = dt * Time.timeScale;
			if (h <= 0f) return;

			List<Rigidbody2D> bodies = Object.FindAllLive<Rigidbody2D>(false);
			List<Collider2D> colliders = Object.FindAllLive<Collider2D>(false);
			Rigidbody2D[] owner = new Rigidbody2D[colliders.Count];
			List<int> bodyColliders = new List<int>();
			for (int i = 0; i < colliders.Count; i++)
			{
				owner[i] = colliders[i].attachedRigidbody;
				if (owner[i] != null) bodyColliders.Add(i);
			}

			// Substeps so that no body moves more than half its smallest extent per substep.
			int steps = 1;
			foreach (int i in bodyColliders)
			{
				Rigidbody2D b = owner[i];
				if (b.m_Sleeping && b.IsDynamic) continue;
				float move = (b.velocity + (b.IsDynamic ? gravity * b.gravityScale * h : Vector2.zero)).magnitude * h;
				float size = Math.Max(colliders[i].GetShape().MinExtent * 0.5f, 0.02f);
				steps = Math.Max(steps, Math.Min(MaxSubsteps, (int)Math.Ceiling(move / size)));
			}
			float hs = h / steps;

			foreach (Rigidbody2D b in bodies)
			{
				if (b.m_Force.sqrMagnitude > 0f && b.IsDynamic) b.SetVelocityQuiet(b.velocity + b.m_Force / Math.Max(b.mass, 0.0001f) * h);
				b.m_Force = Vector2.zero;
			}

			// Shapes of colliders without a body stay put during the step; the others are refreshed each substep.
			Shape2D[] shapes = new Shape2D[colliders.Count];
			for (int i = 0; i < colliders.Count; i++) shapes[i] = colliders[i].GetShape();

			List<Contact> current = new List<Contact>();
			for (int step = 0; step < steps; step++)
			{
				foreach (Rigidbody2D b in bodies) Integrate(b, hs);
				foreach (int i in bodyColliders) shapes[i] = colliders[i].GetShape();
				for (int k = 0; k < bodyColliders.Count; k++)
				{
					int i = bodyColliders[k];
					Collider2D a = colliders[i];
					Rigidbody2D bodyA = owner[i];
					for (int j = 0; j < colliders.Count; j++)
					{
						Rigidbody2D bodyB = owner[j];
						if (j == i || ReferenceEquals(bodyA, bodyB)) continue;
						if (bodyB != null && j < i) continue;
						Collider2D b = colliders[j];
						bool trigger = a.isTrigger || b.isTrigger;
						if (!trigger && !bodyA.IsDynamic && (bodyB == null || !bodyB.IsDynamic)) continue;
						if (!Near(shapes[i], shapes[j])) continue;
						if (GetIgnoreLayerCollision(a.gameObject.layer, b.gameObject.layer)) continue;
						Vector2 n, point;
						float depth;
						if (!Shape2D.Collide(shapes[i], shapes[j], Skin, out n, out depth, out point)) continue;
						if (Find(current, a, b) == null)
						{
							Contact c = new Contact();
							c.a = a; c.b = b; c.bodyA = bodyA; c.bodyB = bodyB;
							c.goA = a.gameObject; c.goB = b.gameObject;
							c.trigger = trigger; c.normal = n; c.point = point;
							c.relativeVelocity = Velocity(bodyB) - Velocity(bodyA);
							current.Add(c);
						}
						if (!trigger && Resolve(a, bodyA, b, bodyB, n, depth))
						{
							shapes[i] = a.GetShape();
							if (bodyB != null) shapes[j] = b.GetShape();
						}
					}
				}
			}

			List<Contact> previous = s_Contacts;
			s_Contacts = current;
			foreach (Contact c in current)
			{
				Contact old = Find(previous, c.a, c.b);
				if (old != null && old.trigger == c.trigger) previous.Remove(old);
				else old = null;
				Notify(c, c.trigger ? (old == null ? "OnTriggerEnter2D" : "OnTriggerStay2D") : (old == null ? "OnCollisionEnter2D" : "OnCollisionStay2D"), false);
			}
			foreach (Contact c in previous) Notify(c, c.trigger ? "OnTriggerExit2D" : "OnCollisionExit2D", true);
		}

		static void Integrate(Rigidbody2D b, float h)
		{
			Vector2 v = b.velocity;
			if (b.IsDynamic)
			{
				if (b.m_Sleeping) return;
				v += gravity * b.gravityScale * h;
				v *= 1f / (1f + b.drag * h);
				b.SetVelocityQuiet(v);
				b.SetAngularVelocityQuiet(b.angularVelocity * (1f / (1f + b.angularDrag * h)));
			}
			if (v.sqrMagnitude > 0f) b.transform.position += new Vector3(v.x * h, v.y * h, 0f);
			if (!b.fixedAngle && b.angularVelocity != 0f) b.transform.rotation = Quaternion.Euler(0f, 0f, b.angularVelocity * h) * b.transform.rotation;
		}

		static bool Near(Shape2D a, Shape2D b)
		{
			Vector2 aMin, aMax, bMin, bMax;
			a.GetAabb(out aMin, out aMax);
			b.GetAabb(out bMin, out bMax);
			return aMin.x <= bMax.x + Skin && bMin.x <= aMax.x + Skin && aMin.y <= bMax.y + Skin && bMin.y <= aMax.y + Skin;
		}

		static Vector2 Velocity(Rigidbody2D b) { return b != null ? b.velocity : Vector2.zero; }

		static float Bounciness(Collider2D c, Rigidbody2D b)
		{
			PhysicsMaterial2D m = c.sharedMaterial != null ? c.sharedMaterial : b != null ? b.sharedMaterial : null;
			return m != null ? m.bounciness : 0f;
		}

		// Pushes the dynamic side(s) apart along n (a to b) and reflects the approach velocity; true if something moved.
		static bool Resolve(Collider2D a, Rigidbody2D bodyA, Collider2D b, Rigidbody2D bodyB, Vector2 n, float depth)
		{
			// Only the velocity along n changes and the whole overlap is pushed out at once, with
			// no friction along the surface and no spin from the contact; Unity's Box2D applies
			// the material's friction and angular impulses and removes overlap over several steps.
			float ia = bodyA != null ? bodyA.InverseMass : 0f;
			float ib = bodyB != null ? bodyB.InverseMass : 0f;
			float sum = ia + ib;
			if (sum <= 0f) return false;
			if (depth > 0f)
			{
				Vector2 corr = n * depth;
				if (ia > 0f) bodyA.transform.position -= new Vector3(corr.x, corr.y, 0f) * (ia / sum);
				if (ib > 0f) bodyB.transform.position += new Vector3(corr.x, corr.y, 0f) * (ib / sum);
			}
			Vector2 va = Velocity(bodyA), vb = Velocity(bodyB);
			float vn = Vector2.Dot(vb - va, n);
			if (vn < 0f)
			{
				float e = Math.Max(Bounciness(a, bodyA), Bounciness(b, bodyB));
				if (-vn < velocityThreshold) e = 0f;
				float j = -(1f + e) * vn / sum;
				if (ia > 0f) { bodyA.SetVelocityQuiet(Snap(va - n * (j * ia))); bodyA.m_Sleeping = false; }
				if (ib > 0f) { bodyB.SetVelocityQuiet(Snap(vb + n * (j * ib))); bodyB.m_Sleeping = false; }
			}
			return depth > 0f;
		}

		// A body at rest on a surface ends the step with exactly zero speed along it (the game tests velocity.y == 0).
		static Vector2 Snap(Vector2 v)
		{
			// Unity's Box2D does not round small velocity components like this.
			return new Vector2(Math.Abs(v.x) < 1e-4f ? 0f : v.x, Math.Abs(v.y) < 1e-4f ? 0f : v.y);
		}

		static Contact Find(List<Contact> list, Collider2D a, Collider2D b)
		{
			for (int i = 0; i < list.Count; i++) if (list[i].Same(a, b)) return list[i];
			return null;
		}

		static void Notify(Contact c, string message, bool exit)
		{
			if (c.trigger)
			{
				Send(c.goA, c.bodyA, message, c.b);
				Send(c.goB, c.bodyB, message, c.a);
				return;
			}
			Send(c.goA, c.bodyA, message, MakeCollision(c.a, c.bodyA, c.b, c.bodyB, -c.normal, c.point, c.relativeVelocity, exit));
			Send(c.goB, c.bodyB, message, MakeCollision(c.b, c.bodyB, c.a, c.bodyA, c.normal, c.point, -c.relativeVelocity, exit));
		}

		// The collision as seen by 'self': normal points from the other collider towards self.
		static Collision2D MakeCollision(Collider2D self, Rigidbody2D selfBody, Collider2D other, Rigidbody2D otherBody, Vector2 normal, Vector2 point, Vector2 relativeVelocity, bool exit)
		{
			Collision2D col = new Collision2D();
			col.collider = other;
			col.rigidbody = otherBody;
			col.relativeVelocity = relativeVelocity;
			if (!exit)
			{
				ContactPoint2D cp = new ContactPoint2D();
				cp.point = point;
				cp.normal = normal;
				col.contacts = new ContactPoint2D[] { cp };
			}
			return col;
		}

		// To the collider's object, and to its body's object when that is another one.
		static void Send(GameObject go, Rigidbody2D body, string message, object arg)
		{
			if (go != null && go.activeInHierarchy) go.SendMessageToScripts(message, arg);
			if (body == null) return;
			GameObject bodyGo = body.gameObject;
			if (bodyGo != null && !ReferenceEquals(bodyGo, go) && bodyGo.activeInHierarchy) bodyGo.SendMessageToScripts(message, arg);
		}
	}
}
