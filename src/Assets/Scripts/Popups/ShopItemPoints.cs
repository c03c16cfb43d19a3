/*
 * Maintains a row of page indicator points for a scroll selection: one instantiated prefab per
 * item, centered on this object and spaced by anchorOffset. Init must run first; it builds the
 * list and the state arrays from the scroller's item count and acts only once. SetPointSelected
 * then gives one point the selected sprite in white and greys all the others.
 */
using UnityEngine;
using System.Collections.Generic;


public class ShopItemPoints : MonoBehaviour 
{
	[SerializeField]
	Sprite unselectedPoint;
	[SerializeField]
	Sprite selectedPoint;
	[SerializeField]
	GameObject pointPrefab;
	[SerializeField]
	float anchorOffset = 0.7f;
		
	ScrollSelection scrollSelection;
	int itemCount;
	List<SpriteRenderer> itemPoints;
	bool[] currentSelected;
	Color[] currentColor;
    bool inited = false;

    // Colors
    Color white = new Color(1, 1, 1);
    Color grey = new Color(0.5f, 0.5f, 0.5f);

    public void Init (ScrollSelection scroll) 
	{
        if (!inited)
        {
            inited = true;
            
            scrollSelection = scroll;
		
		    itemPoints = new List<SpriteRenderer>();
		
		    // The state arrays keep this initial size, so any later item count must not exceed it
		    // for UpdatePointSprites to index them.
		    currentSelected = new bool[scroll.countItems];
            currentColor = new Color[scroll.countItems];
            SetNewItemCount(scroll.countItems);
		
		    ReassignSprites();
		    UpdatePointSprites();
            
        }
	} // END Init
	
	void ReassignSprites(){
		
	} // END ReassignSprites
	
	
	/// <summary>
	/// An index outside the range leaves every point unselected and grey.
	/// </summary>
	public void SetPointSelected(int _pointIndex)
	{
		for(int i=0; i < currentSelected.Length; i++)
		{
			if(i != _pointIndex)
			{
				currentSelected[i] = false;
                currentColor[i] = grey;
            }
			else
			{
				currentSelected[i] = true;
                currentColor[i] = white;
            }
		} // END for

		UpdatePointSprites();
	} // END SetPointSelected
	
	void UpdatePointSprites()
	{
		for(int i=0; i < itemCount; i++)
		{
			if(currentSelected[i])
			{
				itemPoints[i].sprite = selectedPoint;
			}
			else
			{
				itemPoints[i].sprite = unselectedPoint;
			}

            itemPoints[i].color = currentColor[i];
		} // END for
	} // END UpdatePointSprites
	
	public void SetNewItemCount(int _newItemCount)
	{
		// A positive difference adds points at the end, a negative one destroys points from the
		// end, and zero changes nothing.
		int diff = _newItemCount - itemCount;
		if(diff > 0)
		{
			for(int i=0; i < diff; i++)
			{
				GameObject go = Instantiate(pointPrefab);
				go.name = i.ToString(); // debug purposes
				itemPoints.Add(go.GetComponent<SpriteRenderer>());
				go.transform.parent = transform;
			} // END for
		}
		else
		{
			for(int i=0; i < Mathf.Abs(diff); i++)
			{
				Destroy(itemPoints[itemPoints.Count -1].gameObject);
				itemPoints.RemoveAt(itemPoints.Count -1);
			} // END for			
		}
		
		itemCount = _newItemCount;
		OrderPoints();
	} // END SetNewItemCount
	
	void OrderPoints()
	{
		// The parent scale is set to one while the points are laid out and then restored.
		Vector3 curScale = transform.localScale;
        transform.localScale = Vector3.one;
		for(int i=0; i < itemCount; i++)
		{
			itemPoints[i].transform.localScale = Vector3.one;
			// Centered row: with 3 points and an offset of 0.7, the x positions are -0.7, 0 and
			// 0.7.
			itemPoints[i].transform.localPosition = new Vector3(-((itemCount-1f) * anchorOffset)/2f + anchorOffset * i, -0f, 0f);
		} // END for
		transform.localScale = curScale;
	} // END OrderPoints

} // END class ShopItemPoints
