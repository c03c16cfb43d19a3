/*
 * Turns the object about z by deltaRotation degrees in repeating cycles of stayTime +
 * 1/rotationSpeed seconds. Update drives everything from platformTimer. During the first
 * 1/rotationSpeed seconds of a cycle it interpolates from oldRotation toward
 * targetPlatformRotation. After that it holds the exact target, and when the cycle ends it starts
 * the next step. Start sets the target to the current angle, so the first cycle only waits.
 */
using UnityEngine;

public class RotateInterval : MonoBehaviour {

	[SerializeField] int deltaRotation = 90;
	[SerializeField, Range(1, 20)] float rotationSpeed = 1.0f;
	[SerializeField] float stayTime = 1f;

	float platformTimer = 0.0f;
	float targetPlatformRotation = 0;
	Quaternion oldRotation = Quaternion.identity;

	int currentPartRotation = 0;
	int rotationPartCount = 0;

	void Start(){
		oldRotation = transform.rotation;
		targetPlatformRotation = transform.rotation.eulerAngles.z;

		currentPartRotation = 0;
		// Integer division: deltaRotation 90 gives 1 part, and 270 gives 2 parts of 135 degrees,
		// so each interpolation spans less than 180 degrees.
		rotationPartCount = Mathf.Abs (deltaRotation) / 180 + 1;
	}
	
	void Update () {
		platformTimer += Time.deltaTime;
		
		if(platformTimer >= stayTime + (1f/rotationSpeed)) {
			platformTimer = 0.0f;
			targetPlatformRotation += deltaRotation;
			oldRotation = transform.rotation;
			
			if(targetPlatformRotation >= 360) {
				targetPlatformRotation -= 360;
			}
			else if(targetPlatformRotation <= -360) {
				targetPlatformRotation += 360;
			}

			if(deltaRotation >= 180 || deltaRotation <= -180){
				currentPartRotation = 0;
			}
		}
		else if(platformTimer <= (1f/rotationSpeed)) {

			Vector3 targetRotation = new Vector3 (0, 0, targetPlatformRotation);;

			// Quaternion.Lerp takes the shorter way, so only turns below 180 degrees use a single
			// interpolation; larger turns go part by part below.
			if(deltaRotation < 180 && deltaRotation > -180){
				transform.rotation = Quaternion.Lerp (oldRotation, 
				                                      Quaternion.Euler(targetRotation), 
				                                      platformTimer / (1f / rotationSpeed));
			}else{
				if(currentPartRotation <= rotationPartCount){

						transform.rotation = Quaternion.Lerp (Quaternion.Euler(new Vector3(0 , 0 , oldRotation.eulerAngles.z + deltaRotation / rotationPartCount * (currentPartRotation ))), 
					                                       Quaternion.Euler(new Vector3(0 , 0 , oldRotation.eulerAngles.z + deltaRotation / rotationPartCount * (currentPartRotation + 1))),
					platformTimer / (1f / rotationSpeed) * rotationPartCount);
	

					if(platformTimer > ((1f / rotationSpeed) / rotationPartCount) * (currentPartRotation+1)){
						currentPartRotation++;
						platformTimer = 0;
					}
				}	
			}
		}
		else if(platformTimer > (1f/rotationSpeed)) {
			Vector3 targetRotation = new Vector3(0, 0, targetPlatformRotation);
			if(transform.rotation != Quaternion.Euler(targetRotation)) {
				transform.rotation = Quaternion.Euler(targetRotation);
			}
		}
	}
}
