/*
 * Tints a team flag fully opaque while it is the ScrollSelection's selected item, and half
 * transparent otherwise. A quick tap on the selected flag becomes a menu-forward request with a
 * click sound. The press is timed in Update between OnMouseDown and OnMouseUpAsButton.
 */
using UnityEngine;

public class TeamSelectionFlag : MonoBehaviour
{
	public bool isClickable = true;	
	[SerializeField] private AudioClip clickSound;
	
	private ScrollSelection swipeSelection;
	private GameObject selectedObject;
	private Color unselectedColor;
	private Color selectedColor;
	
	private bool isClicked;
	private float isClickedTimer;
	
	private SpriteRenderer sRenderer;
	
	// Use this for initialization
	void Start ()
	{
		swipeSelection = transform.parent.GetComponent<ScrollSelection>();
		sRenderer = GetComponent<SpriteRenderer>();
		// The two colours differ only in alpha, 0.5 against 1.
		unselectedColor = new Color(255,255,255,0.5f);
		selectedColor = new Color(255,255,255,1f);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(selectedObject != swipeSelection.selectedItem)
		{
			selectedObject = swipeSelection.selectedItem;
		}
		
		
		if(selectedObject != transform.gameObject && sRenderer.color != unselectedColor)
		{
			sRenderer.color = unselectedColor;
		}
		else if (selectedObject == transform.gameObject && sRenderer.color != selectedColor)
		{
			sRenderer.color = selectedColor;
		}
		
		
		if(isClicked)
		{
			isClickedTimer += Time.deltaTime;
		}	
	}
	
	private void OnMouseDown ()
	{
		// Only a press that starts on the flag that is already selected gets timed.
		if(selectedObject == gameObject)
		{
			isClicked = true;
			isClickedTimer = 0;
		}
	}
	
	private void OnMouseUpAsButton ()
	{		
		// The press may last at most 0.1 s of accumulated frame time, about six frames at 60 fps,
		// so longer presses such as swipes are ignored; the menu must also be in team selection.
		if(isClickable && selectedObject == gameObject && isClicked && isClickedTimer <= 0.1f && MenuController.instance.GetCurrentMenu() == MenuController.MenuState.TEAMSELECTION)
		{
			MenuController.MenuForwardButtonPressed = true;
			Audio.PlaySound(this.clickSound, 1.0f, true, (int)AudioChannels.CHANNEL_OPPONENT);
		}
		// Reset on every release so a press can never carry over to the next one.
		isClickedTimer = 0;
		isClicked = false;
	}
}
