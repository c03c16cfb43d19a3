using UnityEngine;

/// <summary>
/// Tweens the screen position factors of the Positioning of this object, e.g. to slide a button in from outside the screen.
/// </summary>
[RequireComponent(typeof(Positioning))]
public class TweenPositioningScript : UITweener
{
	[SerializeField]
	private Vector2 from;
	[SerializeField]
	private Vector2 to;

	private Positioning positioning;

	public void SetFromToValue(Vector2 value)
	{
		from = value;
	}

	public void SetToToValue(Vector2 value)
	{
		to = value;
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		if (positioning == null)
		{
			positioning = GetComponent<Positioning>();
		}

		Vector2 value = Vector2.Lerp(from, to, factor);
		positioning.SetPositionFactors(value.x, value.y);
	}
}
