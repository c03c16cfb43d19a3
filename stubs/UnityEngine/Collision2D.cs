// Stand-in for UnityEngine.Collision2D, ContactPoint2D, RaycastHit2D (Unity engine): real contact and hit records filled by Physics2D.
namespace UnityEngine
{
	public class Collision2D
	{
		public Collider2D collider { get; internal set; }
		public Rigidbody2D rigidbody { get; internal set; }
		public ContactPoint2D[] contacts { get; internal set; } = new ContactPoint2D[0];
		public Vector2 relativeVelocity { get; internal set; }

		// As in Unity: the incoming body's object if it has one, else the incoming collider's.
		public GameObject gameObject { get { return rigidbody != null ? rigidbody.gameObject : collider != null ? collider.gameObject : null; } }
		public Transform transform { get { return rigidbody != null ? rigidbody.transform : collider != null ? collider.transform : null; } }
	}

	public struct ContactPoint2D
	{
		public Vector2 point { get; internal set; }
		public Vector2 normal { get; internal set; }
	}

	public struct RaycastHit2D
	{
		public Vector2 point { get; set; }
		public float distance { get; set; }
		public Collider2D collider { get; set; }

		public Rigidbody2D rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }

		public Transform transform
		{
			get
			{
				Rigidbody2D body = rigidbody;
				if (body != null) return body.transform;
				return collider != null ? collider.transform : null;
			}
		}

		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}
}
