using UnityEngine;

/*
 * This scripts to set the position of a GameObject to the position of another one.
 */
public class FollowPosition : MonoBehaviour {

	[SerializeField]
	private GameObject targetGameObject;
	
	[SerializeField]
	private float offsetX;
	
	[SerializeField]
	private float offsetY;
	
	[SerializeField]
	private bool transformX = true;
	
	[SerializeField]
	private bool transformY = true;
	
	/// <summary>
	/// Runs after Update so the target's movement this frame is already applied. Only enabled axes
	/// follow, z never changes.
	/// </summary>
	void LateUpdate () {
		if(transformX && transformY){
			transform.position = new Vector3(targetGameObject.transform.position.x + offsetX, targetGameObject.transform.position.y + offsetY, transform.position.z);
		}
		//then Update by the stuff required
		else if(transformX){
			transform.position = new Vector3(targetGameObject.transform.position.x + offsetX, transform.position.y, transform.position.z);
		}
		else if(transformY){
			transform.position = new Vector3(transform.position.x, targetGameObject.transform.position.y + offsetY, transform.position.z);
		}
		else{
			Debug.Log("You are not Transforming anything and this is wasting Memory! Please Fix");
		}
	}
}
