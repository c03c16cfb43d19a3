using UnityEngine;

/// <summary>
/// Base of all menu buttons. Turns a click (mouse or touch) or an enter press (keyboard or gamepad)
/// into OnButtonUp, plays the click sound and shows the selection for gamepad and keyboard navigation.
/// </summary>
public class ButtonBase : MonoBehaviour, ISelectableButton
{
	/// <summary>
	/// Blocks all buttons, e.g. while fading or while a native dialog is open.
	/// </summary>
	public static bool buttonsAllowed = true;

	#region Serializable Unity Fields
	[SerializeField] public GameObject onUp;
	[SerializeField] public GameObject onDown;
	[SerializeField] public GameObject onLeft;
	[SerializeField] public GameObject onRight;

	[SerializeField] protected Sprite selectedIcon;
	[SerializeField] protected Sprite selectedBackground;
	[SerializeField] protected Sprite normalBackground;

	[SerializeField] protected bool playSound = true;
	[SerializeField] protected AudioClip clickSound;

	[SerializeField] protected bool buttonIsEnabled = true;

	[SerializeField] protected float scaleSpeed = 1f;
	[SerializeField] protected float maxScale = 1f;
	[SerializeField] protected float wobbleAmplitude = 0.05f;
	#endregion

	protected SpriteRenderer myRenderer;

	/// <summary>
	/// The scale the button goes back to when it is not selected anymore.
	/// </summary>
	protected float targetScale = 1f;

	protected float timer;

	private SpriteRenderer iconRenderer;
	private Sprite normalIcon;

	private bool wasSelected;

	public bool Selected { get; set; }

	#region Unity Callbacks
	private void Awake()
	{
		myRenderer = GetComponent<SpriteRenderer>();

		// The Icon child is optional. Its starting sprite is remembered so deselecting can restore
		// it.
		Transform icon = transform.FindChild("Icon");
		if (icon != null)
		{
			iconRenderer = icon.GetComponent<SpriteRenderer>();
			if (iconRenderer != null)
			{
				normalIcon = iconRenderer.sprite;
			}
		}

		OnButtonAwake();
	}

	private void Start()
	{
		OnButtonStart();
	}

	private void Update()
	{
		// The subclass hook runs every frame before the selection scale is handled.
		OnButtonUpdate();

		if (Selected)
		{
			Wobble();
			wasSelected = true;
		}
		else if (wasSelected)
		{
			// On the first unselected frame only, the timer resets so the next wobble starts at
			// maxScale. The scale then snaps back to targetScale.
			wasSelected = false;
			timer = 0f;
			transform.localScale = Vector3.one * targetScale;
		}
	}

	/// <summary>
	/// Unity calls this only when the mouse is released over the collider it was pressed on. It
	/// goes through OnEnterUp so the same blocking rules apply.
	/// </summary>
	protected void OnMouseUpAsButton()
	{
		OnEnterUp();
	}
	#endregion

	#region Overridable hooks
	protected virtual void OnButtonAwake()
	{
	}

	protected virtual void OnButtonStart()
	{
	}

	protected virtual void OnButtonUpdate()
	{
	}

	protected virtual void OnButtonUp()
	{
	}

	protected virtual void OnButtonSelect()
	{
	}

	protected virtual void OnButtonDeselect()
	{
	}

	/// <summary>
	/// Pulses the button while it is selected.
	/// </summary>
	protected virtual void Wobble()
	{
		// The absolute sine makes the pulse grow only upward. With the defaults the scale stays
		// between 1 and 1.05, with one pulse every π/4 (about 0.785) of timer.
		timer += SoccerUtilities.iDT;
		transform.localScale = Vector3.one *
			(maxScale + Mathf.Abs(Mathf.Sin(timer * 4f * scaleSpeed) * wobbleAmplitude));
	}
	#endregion

	#region Public Methods
	/// <summary>
	/// This only stops clicks. Selection and wobble still work.
	/// </summary>
	public void setEnabled(bool state)
	{
		buttonIsEnabled = state;
	}

	/// <summary>
	/// Enter (keyboard or gamepad) is pressed on this button. Pressing alone does nothing, the click happens on release.
	/// </summary>
	public void OnEnterDown()
	{
	}

	/// <summary>
	/// Enter (keyboard or gamepad) or mouse is released on this button: the button is clicked.
	/// </summary>
	public void OnEnterUp()
	{
		// The static buttonsAllowed blocks every button at once. A blocked click also plays no
		// sound, because the return comes first.
		if (!buttonsAllowed || !buttonIsEnabled)
		{
			return;
		}

		OnButtonUp();

		if (playSound)
		{
			Audio.PlaySound(clickSound, 1f, true);
		}
	}

	public virtual void OnButtonGamepadOrKeyboardSelect()
	{
		// Each sprite swap is skipped when its renderer or sprite is missing.
		if (myRenderer != null && selectedBackground != null)
		{
			myRenderer.sprite = selectedBackground;
		}
		if (iconRenderer != null && selectedIcon != null)
		{
			iconRenderer.sprite = selectedIcon;
		}

		OnButtonSelect();
	}

	public void OnButtonGamepadOrKeyboardDeselect()
	{
		if (myRenderer != null && normalBackground != null)
		{
			myRenderer.sprite = normalBackground;
		}
		// The icon is restored even when no selectedIcon was set.
		if (iconRenderer != null)
		{
			iconRenderer.sprite = normalIcon;
		}

		OnButtonDeselect();
	}
	#endregion

	/// <summary>
	/// Logs the references of this button that are not set.
	/// </summary>
	protected void DebugCheckForStuffNull()
	{
		if (myRenderer == null)
		{
			Debug.LogWarning(name + ": no SpriteRenderer on the button.");
		}
		if (clickSound == null)
		{
			Debug.LogWarning(name + ": no click sound set.");
		}
	}

	#region ISelectableButton implementation
	public GameObject selectabelButton_nextSelRight {
		get { return onRight; }
	}

	public GameObject selectabelButton_nextSelLeft {
		get { return onLeft; }
	}

	public GameObject selectabelButton_nextSelUp {
		get { return onUp; }
	}

	public GameObject selectabelButton_nextSelDown {
		get { return onDown; }
	}

	public bool selectabelButton_Selected {
		get { return Selected; }
		set { Selected = value; }
	}

	public void SelectabelButton_OnButtonGamepadOrKeyboardSelect()
	{
		OnButtonGamepadOrKeyboardSelect();
	}

	public void SelectabelButton_OnButtonGamepadOrKeyboardDeselect()
	{
		OnButtonGamepadOrKeyboardDeselect();
	}

	public void SelectabelButton_OnEnterDown()
	{
		OnEnterDown();
	}

	public void SelectabelButton_OnEnterUp()
	{
		OnEnterUp();
	}
	#endregion
}
