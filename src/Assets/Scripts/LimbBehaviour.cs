/*
 * Base for limb effects: TriggerBehaviour sets the triggered flag that subclasses poll.
 */
using UnityEngine;

public abstract class LimbBehaviour : MonoBehaviour 
{
	[SerializeField] protected bool triggered;

	public void TriggerBehaviour ()
	{
		triggered = true;
	}
}
