using UnityEngine;

/// <summary>
/// Places the object on the screen by factors of the screen size (0,0 = bottom left, 1,1 = top right).
/// </summary>
public class Positioning : MonoBehaviour
{
	[SerializeField]
	private Vector2 positionFactors = new Vector2(0.5f, 0.5f);

	void Start()
	{
		ApplyPosition();
		// The object is re-placed whenever the screen is resized.
		GameController.OnResize += ApplyPosition;
	}

	void OnDestroy()
	{
		// This unsubscribes so a destroyed object is not called on resize.
		GameController.OnResize -= ApplyPosition;
	}

	public Vector2 GetPositionFactors()
	{
		return positionFactors;
	}

	public void SetPositionFactors(float x, float y)
	{
		positionFactors = new Vector2(x, y);
		ApplyPosition();
	}

	void ApplyPosition()
	{
		// z is kept, so draw order does not change. With factors (0.5, 0.5) the object lands at
		// the screen centre.
		transform.position = new Vector3(ScreenInfo.cameraLeft + positionFactors.x * ScreenInfo.GetScreenWidth(),
		                                 ScreenInfo.cameraBottom + positionFactors.y * ScreenInfo.GetScreenHeight(),
		                                 transform.position.z);
	}
}
