/*
 * Editor-and-runtime image effect: on each camera render it passes the ramp texture and offset to
 * the base material and blits source to destination through it.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("Image Effects/Color Adjustments/Vintage")]
public class VintageEffect : ImageEffectBase
{
	public Texture textureRamp;
	public float  rampOffset;
	
	// Called by camera to apply image effect
	void OnRenderImage (RenderTexture source, RenderTexture destination)
	{
		material.SetTexture("_RampTex", textureRamp);
		material.SetFloat("_RampOffset", rampOffset);
		
		Graphics.Blit (source, destination, material);
	}
}
