/*
 * Base display that finds its child CCText in Awake, then calls the OnStart hook in Start.
 */
using UnityEngine;

public abstract class AbstractLTDisplay : MonoBehaviour
{
	protected CCText textBox;
	
	private void Awake ()
	{
		textBox = GetComponentInChildren<CCText>();
	}
	
	private void Start ()
	{
		OnStart();
	}

	protected virtual void OnStart()
	{
		
	}

}
