/*
 * Wraps a button prefab. On Awake, or on an earlier call to Init, it spawns one instance of the
 * prefab as a child and strips the clone suffix from its name. It can also move the whole spawned
 * hierarchy onto this object's layer and onto a chosen sorting layer with an offset order. It then
 * serves as the ISelectableButton for keyboard and gamepad navigation: it returns the four
 * neighbour objects set in the editor and forwards selection and enter events to the spawned
 * ButtonBase.
 */
using UnityEngine;
using System.Text;
using System;


/// <summary>
/// Investigates a gameobject, which button script it contains.
/// Instantiates the button, if button has been instantiated, nothing is done.
/// </summary>
public class ButtonHolder : MonoBehaviour, ISelectableButton
{
	#region Serializable Unity Fields
	/// <summary>
	/// Neighbour objects handed out by the ISelectableButton direction properties below.
	/// </summary>
	[SerializeField] public GameObject onUp;
	[SerializeField] public GameObject onDown;
	[SerializeField] public GameObject onLeft;
	[SerializeField] public GameObject onRight;
	
	[SerializeField] private GameObject buttonPrefab;

	[SerializeField] private bool changeButtonLayersToMyLayer = true;
	
	[SerializeField] private bool changeButtonSortingLayers = true;
	/// <summary>
	/// This is added to each renderer's own sortingOrder, not assigned over it, so ordering inside
	/// the prefab is kept; for example, orders 0 and 1 with a base of 10 become 10 and 11.
	/// </summary>
	[SerializeField] private int baseValueSortingOrder;
	/// <summary>
	/// Sorting layer for every spawned renderer; an empty string keeps each renderer's existing
	/// sorting layer.
	/// </summary>
	[SerializeField] private string targetLayerName;
	#endregion
	
	/// <summary>
	/// The holding button.
	/// </summary>
	private ButtonBase holdingButton;

	/// <summary>
	/// Stops a second spawn when other code calls Init before Awake runs.
	/// </summary>
	private bool inited;
	
	private void Awake()
	{
        Init();
	}

    public void Init(){

        if(!inited){
            inited = true;
            InstantiateTheButton();   
        }
	}
	
	/// <summary>
	/// Instantiates the button.
	/// </summary>
	private void InstantiateTheButton()
	{
		if(buttonPrefab != null)
		{
            var instantiatedButton = Instantiate(buttonPrefab, transform.position, transform.localRotation) as GameObject;
			holdingButton = instantiatedButton.GetComponent<ButtonBase>();				
			// Setting transform.parent keeps the world position, so the button stays where it was
			// spawned, at the holder's position.
			instantiatedButton.transform.parent = transform;

			// The instantiated clone has the word (Clone) at its end. The code below removes this.
			StringBuilder sb = new StringBuilder(instantiatedButton.name);
			// Unity appends the seven-character "(Clone)" to instantiated names, so
			// "PlayButton(Clone)" becomes "PlayButton".
			sb.Remove (instantiatedButton.name.Length - 7, 7);
			instantiatedButton.name = sb.ToString();
			
			if(changeButtonLayersToMyLayer)
			{
				ChangeLayersRecursively(instantiatedButton.transform, gameObject.layer);
			}

			if(changeButtonSortingLayers)
			{
				ChangeSortingLayersRecursively(instantiatedButton.transform, targetLayerName, baseValueSortingOrder);
			}
		}
		else
		{
			Debug.LogError("There is no Button Attached to this gameobject, but we need it. Please serialize the prefab.");
		}
	}

	// Recursive method to catch all subchildren.
	private void ChangeLayersRecursively(Transform trans, LayerMask layerMask)
	{		
		// LayerMask converts implicitly to its int value, so the layer index passed in is applied
		// unchanged at every depth.
		trans.gameObject.layer = layerMask;
		foreach(Transform child in trans)
		{
			ChangeLayersRecursively(child, layerMask);			
		}
	}

	private void ChangeSortingLayersRecursively(Transform trans, string sortingLayerName, int baseValueSortingOrder)
	{
		if(trans.GetComponent<Renderer>() != null)
		{
			if(sortingLayerName != string.Empty)
			{
				trans.GetComponent<Renderer>().sortingLayerName = sortingLayerName;
			}
			trans.GetComponent<Renderer>().sortingOrder += baseValueSortingOrder;
		   
		}
					   
		foreach(Transform child in trans)
		{
			ChangeSortingLayersRecursively(child, sortingLayerName, baseValueSortingOrder);						   
		}
	}

	// ISelectableButton interface
	public GameObject selectabelButton_nextSelRight {
		get{ return onRight;}
	}
	
	public GameObject selectabelButton_nextSelLeft {
		get{ return onLeft;}
	}
	
	public GameObject selectabelButton_nextSelUp {
		get{ return onUp;}
	}
	
	public GameObject selectabelButton_nextSelDown {
		get{ return onDown;}
	}

	/// <summary>
	/// All interface members below forward to the spawned button, so they depend on Init having run
	/// with a prefab assigned.
	/// </summary>
	public bool selectabelButton_Selected {
		get { return holdingButton.Selected; }
		set{ holdingButton.Selected = value; }
	}
	
	public void SelectabelButton_OnButtonGamepadOrKeyboardDeselect ()
	{
		holdingButton.OnButtonGamepadOrKeyboardDeselect();
	}
	
	public void SelectabelButton_OnButtonGamepadOrKeyboardSelect ()
	{
		holdingButton.OnButtonGamepadOrKeyboardSelect();
	}
	
	public void SelectabelButton_OnEnterDown ()
	{
		holdingButton.OnEnterDown();	
	}
	
	public void SelectabelButton_OnEnterUp ()
	{
		holdingButton.OnEnterUp();
	}
}
