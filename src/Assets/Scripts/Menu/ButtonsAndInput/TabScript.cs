/*
 * When a click is released over this object's collider, it activates every object in one list,
 * then deactivates every object in the other.
 */
using UnityEngine;

public class TabScript : MonoBehaviour
{
	[SerializeField] GameObject[] tabsToActivate;
	[SerializeField] GameObject[] tabsToDeactivate;
	
	private void OnMouseUpAsButton ()
	{
		foreach (GameObject tab in tabsToActivate)
		{
			if(!tab.activeSelf)
			{
				tab.SetActive (true);
			}
		}
			
		foreach (GameObject tab in tabsToDeactivate)
		{
			 if(tab.activeSelf)
			{
				tab.SetActive (false);
			}
		}
	}
}
