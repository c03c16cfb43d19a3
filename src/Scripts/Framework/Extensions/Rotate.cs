/*
 * Turns the object about z every frame. With rotate360 it spins at speed degrees per second;
 * otherwise it swings back and forth, following the sine of level time times amplitude.
 * timeScaleIndependent swaps Time.deltaTime for SoccerUtilities.iDT.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {

	public float speed;
	public float amplitude;
	public bool rotate360;
	[SerializeField] bool timeScaleIndependent = false;
	
	// Update is called once per frame
	void Update () {
		if(!timeScaleIndependent) {
			if(rotate360) {
				transform.Rotate(new Vector3(0, 0, Time.deltaTime * speed));
			}
			else {
				transform.Rotate(new Vector3(0, 0, Mathf.Sin(Time.timeSinceLevelLoad) * amplitude * Time.deltaTime * speed));
			}
		}
		else {
			if(rotate360) {
				transform.Rotate(new Vector3(0, 0, SoccerUtilities.iDT * speed));
			}
			else {
				transform.Rotate(new Vector3(0, 0, Mathf.Sin(Time.timeSinceLevelLoad) * amplitude * SoccerUtilities.iDT * speed));
			}
		}
	}
}
