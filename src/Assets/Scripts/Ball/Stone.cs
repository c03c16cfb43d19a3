/*
 * Raises a stone's angular drag as it slows, and snapshots its velocity and rotation each frame so
 * SetValuesForCol can restore them after a collision.
 */
using UnityEngine;

public class Stone : MonoBehaviour {
	private float defaultAngularDrag;
	private Vector2 beforeColVelocity;
	private float beforeColRotation;

	private float slowdownThreshold = 1.5f;

	private void Start()
	{
		defaultAngularDrag = GetComponent<Rigidbody2D>().angularDrag;
	}

	private void Update()
	{
		// Below 1.5 units/s, drag grows as speed falls, capped at 500. For example, at speed 0.75
		// the drag is 2 × 2.3 × default = 4.6 × default. At zero speed or at 1.5 and above, the
		// default returns.
		if (GetComponent<Rigidbody2D>().velocity.magnitude < slowdownThreshold && GetComponent<Rigidbody2D>().velocity.magnitude != 0)
		{
			GetComponent<Rigidbody2D>().angularDrag = Mathf.Min((slowdownThreshold / GetComponent<Rigidbody2D>().velocity.magnitude) * 2.3f * defaultAngularDrag, 500f);
		}
		else GetComponent<Rigidbody2D>().angularDrag = defaultAngularDrag;

		// The snapshot comes from Update, so a restore returns the values from the last frame.
		beforeColVelocity =	GetComponent<Rigidbody2D>().velocity;
		beforeColRotation = GetComponent<Rigidbody2D>().rotation;
	}

	public void SetValuesForCol()
	{
		GetComponent<Rigidbody2D>().velocity = beforeColVelocity;
		GetComponent<Rigidbody2D>().rotation = beforeColRotation;
	}
}
