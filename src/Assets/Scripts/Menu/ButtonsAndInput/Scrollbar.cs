/*
 * Moves the scrollbar's front handle up and down to mirror the scroll percent of a sibling
 * ScrollSelection. It polls that value every frame and repositions the handle only when the value
 * changes.
 */
using UnityEngine;

public class Scrollbar : MonoBehaviour
{
	private ScrollSelection scrollSelection;
	private GameObject scroller;
	private float percentage, scrollPosition, minPosition = 1.95f, maxPosition = -1.95f;
	
	// Use this for initialization
	void Start()
	{
		scrollSelection = transform.parent.GetComponentInChildren<ScrollSelection>();
		scroller = transform.FindChild("Scrollbar_Front").gameObject;
		
		// Runs one update right away so the handle can be placed as soon as the references are
		// found.
		Update();
	}
	
	// Update is called once per frame
	void Update()
	{
		if(scrollSelection != null)
		{
			if(percentage != scrollSelection.scrollPercent)
			{
				percentage = scrollSelection.scrollPercent;
				// Linear map from percent to local y: 0 gives 1.95, 1 gives -1.95, and 0.5 gives
				// 0.
				scrollPosition = scrollSelection.scrollPercent * (maxPosition - minPosition) + minPosition;
				
				scroller.transform.localPosition = new Vector2(scroller.transform.localPosition.x, scrollPosition);
			}
		}
		else
		{                               
            Debug.LogError("scrollSelection is null (Scrollbar.cs , Line: 16)");
        }
	}
	
	public void SetNewSelection()
	{
		scrollSelection = transform.parent.GetComponentInChildren<ScrollSelection>();
	}
}
