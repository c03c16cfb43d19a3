using UnityEngine;

/*
 * A round progress bar that hangs above its target (the player with the ball, or the keeper).
 * It shows how many of the required enemies are knocked out: the segments light up clockwise.
 */
public class RadialBar : MonoBehaviour
{
	public Transform target;

	[SerializeField]
	private Vector3 offset = new Vector3(0f, 2f, 0f);

	//the pieces of the bar, clockwise
	[SerializeField]
	private SpriteRenderer[] segments = new SpriteRenderer[0];

	private SpriteRenderer[] renderers;

	private float percentage;
	private bool isShown;

	void Awake()
	{
		renderers = GetComponentsInChildren<SpriteRenderer>();
		Hide();
	}

	void LateUpdate()
	{
		if (target != null)
		{
			transform.position = target.position + offset;
		}
	}

	public void SetPercentage(float value)
	{
		percentage = Mathf.Clamp(value, 0f, 100f);
		UpdateSegments();
	}

	public float GetPercentage()
	{
		return percentage;
	}

	public void Show()
	{
		isShown = true;
		for (int i = 0; i < renderers.Length; i++)
		{
			renderers[i].enabled = true;
		}
		UpdateSegments();
	}

	public void Hide()
	{
		isShown = false;
		for (int i = 0; i < renderers.Length; i++)
		{
			renderers[i].enabled = false;
		}
	}

	private void UpdateSegments()
	{
		int filledSegments = Mathf.RoundToInt(percentage / 100f * segments.Length);

		for (int i = 0; i < segments.Length; i++)
		{
			segments[i].enabled = isShown && i < filledSegments;
		}
	}
}
