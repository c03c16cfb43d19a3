// Stand-in for UnityEngine.Rigidbody2D (Unity engine): real body state (velocity, gravity scale, drag, mass, kinematic, sleep) moved by Physics2D.Simulate.
namespace UnityEngine
{
	public enum RigidbodySleepMode2D { StartAwake = 1, StartAsleep = 2 }

	public enum RigidbodyInterpolation2D { Interpolate = 1 }

	public class Rigidbody2D : Component
	{
		Vector2 m_Velocity;
		float m_AngularVelocity;
		internal Vector2 m_Force;
		internal bool m_Sleeping;

		public float mass { get; set; } = 1f;
		public float drag { get; set; }
		public float angularDrag { get; set; } = 0.05f;
		public float gravityScale { get; set; } = 1f;
		public bool isKinematic { get; set; }
		public bool fixedAngle { get; set; }
		/// <summary>
		/// sleepMode is only held here, so a body starts awake even with StartAsleep, which in
		/// Unity makes it start asleep.
		/// </summary>
		public RigidbodySleepMode2D sleepMode { get; set; } = RigidbodySleepMode2D.StartAwake;
		public RigidbodyInterpolation2D interpolation { get; set; }
		public PhysicsMaterial2D sharedMaterial { get; set; }

		public Vector2 velocity
		{
			get { return m_Velocity; }
			set { m_Velocity = value; if (value.sqrMagnitude > 0f) m_Sleeping = false; }
		}

		// Degrees per second around z.
		public float angularVelocity
		{
			get { return m_AngularVelocity; }
			set { m_AngularVelocity = value; if (value != 0f) m_Sleeping = false; }
		}

		public float rotation
		{
			get { return transform.eulerAngles.z; }
			set { Vector3 e = transform.eulerAngles; transform.eulerAngles = new Vector3(e.x, e.y, value); }
		}

		public void AddForce(Vector2 force) { m_Force += force; m_Sleeping = false; }
		public void Sleep() { m_Sleeping = true; m_Velocity = Vector2.zero; m_AngularVelocity = 0f; }
		public void WakeUp() { m_Sleeping = false; }

		internal bool IsDynamic { get { return !isKinematic; } }
		internal float InverseMass { get { return isKinematic ? 0f : 1f / Mathf.Max(mass, 0.0001f); } }
		internal void SetVelocityQuiet(Vector2 v) { m_Velocity = v; }
		internal void SetAngularVelocityQuiet(float v) { m_AngularVelocity = v; }
	}
}
