/*
 * Pans a camera back and forth across the level: a target point moves horizontally at moveSpeed
 * between limits derived from the border objects and the visible size, reversing at each end, and
 * the camera eases toward it every frame. The vertical target stays in an 8-unit band above the
 * bottom limit, and the depth is fixed at -10.
 */
using UnityEngine;

public class PanCamera : ICameraBehaviour
{
	[SerializeField]
	private float moveSpeed = 1f;
	[SerializeField]
	private float moveSmoothness = 1f;

	private float timer;

	private GameObject leftLevelBorderObject;
	private GameObject rightLevelBorderObject;
	private GameObject bottomLevelBorderObject;
	
	private Vector3 targetPosition = Vector3.zero;

	private bool moveLeft = true;

	protected void Awake()
	{
		leftLevelBorderObject = GameObject.Find("LeftLevelBorder");
		rightLevelBorderObject = GameObject.Find("RightLevelBorder");
		bottomLevelBorderObject = GameObject.Find("BottomLevelBorder");
	}

	private void Start()
	{
		targetPosition = transform.position;
	}

	private void Update()
	{
		timer += SoccerUtilities.DT();

		float screenWidth = ScreenInfo.GetScreenWidth();
		float screenHeight = ScreenInfo.GetScreenHeight();

		float bottomBorder = bottomLevelBorderObject.transform.position.y + screenHeight*0.5f - 10f;
		float leftBorder = leftLevelBorderObject.transform.position.x + screenWidth*0.5f;
		float rightBorder = rightLevelBorderObject.transform.position.x-screenWidth*0.5f + 5f;

		int sign;
		if(moveLeft)
		{
			sign = -1;

			// The direction flips only once the target has reached the limit, so that frame still
			// steps past it and the clamp below holds it on the limit.
			if(targetPosition.x <= leftBorder)
			{
				moveLeft = false;
			}
		}
		else
		{
			sign = 1;

			if(targetPosition.x >= rightBorder)
			{
				moveLeft = true;
			}
		}

		targetPosition += new Vector3(sign * moveSpeed * SoccerUtilities.DT(),0f);
		
		targetPosition.x = Mathf.Clamp(targetPosition.x,leftBorder,rightBorder);
		targetPosition.y = Mathf.Clamp(targetPosition.y,bottomBorder,bottomBorder+8f);

		// complete Position to be written
		Vector3 writePosition = Vector3.zero;

		// write X-Position (exist anyway for sure)
		writePosition.x = Mathf.Lerp(transform.position.x,targetPosition.x,SoccerUtilities.DT()*moveSmoothness);
		// Both axes close moveSmoothness·DT of the gap per frame, so the camera trails the target.
		writePosition.y = Mathf.Lerp(transform.position.y,targetPosition.y,SoccerUtilities.DT()*moveSmoothness);

		writePosition.z = -10f;

		transform.position = writePosition;
	}
}
