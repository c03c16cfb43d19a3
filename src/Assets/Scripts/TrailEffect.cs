/*
 * Fades a trail's tint with the parent Rigidbody2D's speed and turns the first child's particles
 * on above speedThreshold. Alpha rises with factor 1 and falls with factor 8, so the trail fades
 * out faster than it fades in. The object needs a parent with a Rigidbody2D and at least one
 * child.
 */
using UnityEngine;

[RequireComponent (typeof (TrailRenderer))]
public class TrailEffect : MonoBehaviour 
{
	
	[SerializeField] private float speedThreshold = 0;
	private float smoothness = 1f;
	private float targetAlpha = 0f;
	private float tempTime;
	private Color trailColor = Color.white;
	private TrailRenderer trailRenderer;
	private ParticleSystem particles;
	
	void Awake()
	{
		smoothness = 1f;
		trailRenderer = GetComponent <TrailRenderer>();
		trailRenderer.enabled = true;
		tempTime = trailRenderer.time;
		
		particles = transform.GetChild (0).GetComponent <ParticleSystem> ();
	}
	
	void FixedUpdate()
	{
		if (particles != null) {
			if (transform.parent.GetComponent <Rigidbody2D>().velocity.magnitude > speedThreshold) {
				particles.emissionRate = 50f;
			} else {
				particles.emissionRate = 0f;
			}
		}
		
		targetAlpha = SoccerUtilities.MapValueRange (transform.parent.GetComponent <Rigidbody2D>().velocity.magnitude, 0f, 1f, speedThreshold, speedThreshold + 10f) * 2f;
		if (targetAlpha > trailColor.a) {
			smoothness = 1f;
		} else {
			smoothness = 8f;
		}
		
		if (trailColor.a < 0.01f) {
			// A negative time empties the drawn trail once it is nearly invisible, and ResetTrail
			// restores the time from Awake 0.01 s later.
			trailRenderer.time = -1;
			Invoke ("ResetTrail", 0.01f);
		}
		
		// The Lerp step is at most 0.02·smoothness, e.g. 0.16 while fading out.
		trailColor.a = Mathf.Lerp (trailColor.a, targetAlpha, Mathf.Clamp (SoccerUtilities.DT (), 0f, 0.02f) * smoothness);
		GetComponent <Renderer> ().material.SetColor ("_TintColor", trailColor);
	}
	
	void ResetTrail()
	{
		trailRenderer.time = tempTime;
	}
}
