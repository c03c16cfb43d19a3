/*
 * Bobs an object vertically and rocks it about z around its starting local pose, only while a
 * camera sees its renderer unless alwaysAnimate is set. useLateUpdate chooses whether this runs in
 * Update or LateUpdate, and timeScaleIndependent chooses SoccerUtilities.iDT over DT() as the time
 * step.
 */
using UnityEngine;

public class TransformAnimation : MonoBehaviour
{
	[Range(0f, 10.0f)][SerializeField] private float rotationAmplitude = 0.0f;
	[Range(0f, 20.0f)][SerializeField] private float rotationSpeed = 0.0f;
	
	[Range(0f, 0.1f)][SerializeField] private float amplitude = 0.0f;
	[Range(0f, 20f)][SerializeField] private float speed = 0.0f;
	[SerializeField] private bool alwaysAnimate;
	[SerializeField] private bool useLateUpdate;
	[SerializeField] private bool timeScaleIndependent;
	
	private bool visible = false;
	private float startRotation = 0f;
	private Vector3 startPosition;
	private float timer = 0f;
	private Transform tempTransform;

	void Start()
	{
		tempTransform = transform;
		startRotation = tempTransform.localEulerAngles.z;
		startPosition = tempTransform.localPosition;
		// A random 0–1 start phase keeps copies out of step.
		timer = Random.value;
	}

	void Update ()
	{
		if (!useLateUpdate) {
			UpdateTransform ();
		}
	}

	void LateUpdate ()
	{
		if (useLateUpdate) {
			UpdateTransform ();
		}
	}

	void UpdateTransform ()
	{
		if (visible || alwaysAnimate == true) {
			if (timeScaleIndependent) {
				timer += SoccerUtilities.iDT;
			} else {
				timer += SoccerUtilities.DT ();
			}
			tempTransform.localPosition = startPosition + Vector3.up * Mathf.Sin (timer * speed) * amplitude;
			// The swing in degrees is rotationAmplitude times π, so 10 gives ±31.4°.
			tempTransform.localRotation = Quaternion.Euler (0f, 0f, startRotation + (rotationAmplitude * Mathf.PI) * Mathf.Sin (timer * rotationSpeed));
		}
	}

	void OnBecameVisible ()
	{
		visible = true;
	}
	
	void OnBecameInvisible ()
	{
		visible = false;
	}
}
