using UnityEngine;

/*
 * The on-screen analog pad of the ingame HUD.
 * Pressing the pad starts the drag on the player with the ball. Moving the finger pulls the knob away from
 * the point where the pad was pressed; the InputController aims opposite to the knob (like a slingshot).
 * Releasing the pad shoots.
 */
public class HudAnalogPadRelative : Singleton<HudAnalogPadRelative>
{
	//offset of the knob, inside the unit circle
	[HideInInspector]
	public Vector2 relativePosition;

	//finger distance for a full pull, as part of the screen height
	[SerializeField]
	private float maxDragDistance = 0.15f;

	//distance the knob moves on a full pull
	[SerializeField]
	private float knobRange = 0.5f;

	//knob sprites in the order of the ball sprites: normal, invincible, destruction, time, deception
	[SerializeField]
	private Sprite[] knobSprites;

	private Transform knob;
	private SpriteRenderer knobRenderer;

	private Vector3 pressPosition;
	private bool dragging = false;

	void Awake()
	{
		knob = transform.FindChild("Knob");
		knobRenderer = knob.GetComponent<SpriteRenderer>();
	}

	void OnMouseDown()
	{
		if (!IngameMenuController.hudVisible_general || LevelController.CurrentState == LevelState.TUTORIAL)
		{
			return;
		}

		dragging = true;
		pressPosition = InputController.TouchPosition(0);
		relativePosition = Vector2.zero;

		LevelController.instance.DragOnPlayer(LevelController.instance.GetCurrentPlayer());
	}

	void OnMouseDrag()
	{
		if (!dragging)
		{
			return;
		}

		Vector3 fingerOffset = (InputController.TouchPosition(0) - pressPosition) / (Screen.height * maxDragDistance);
		relativePosition = Vector3.ClampMagnitude(fingerOffset, 1f);

		knob.localPosition = relativePosition * knobRange;
	}

	void OnMouseUp()
	{
		if (!dragging)
		{
			return;
		}

		if (LevelController.CurrentState == LevelState.DRAG)
		{
			LevelController.instance.ShootByAnalogPad();
		}

		ResetPad();
	}

	public void ResetPad()
	{
		dragging = false;
		relativePosition = Vector2.zero;
		knob.localPosition = Vector3.zero;
	}

	public void ChangeSprite(int spriteIndex)
	{
		knobRenderer.sprite = knobSprites[spriteIndex];
	}
}
