/*
 * Base for two-state buttons. Awake caches the "ToggleOff" child's renderer and colour. OnToggle
 * stores the state and makes that renderer visible exactly when the state is true.
 */
using UnityEngine;

public class ButtonToggle : ButtonBase
{
	private SpriteRenderer toggleOffRenderer;
	private Color toggleOffNormalColor;
	[SerializeField] private Color toggleOffSelectedColor;
	
	protected bool activated;
	
	protected override void OnButtonAwake ()
	{
		base.OnButtonAwake();
		
		toggleOffRenderer = transform.FindChild("ToggleOff").GetComponent<SpriteRenderer>();
		toggleOffNormalColor = toggleOffRenderer.color;
	}
	
	protected void OnToggle(bool state)
	{
		activated = state;
		toggleOffRenderer.GetComponent<Renderer>().enabled = state;
	}
}
