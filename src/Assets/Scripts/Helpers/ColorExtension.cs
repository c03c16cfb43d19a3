using UnityEngine;

public static class ColorExtension
{
	
	/// <summary>
	/// Steps a Color's alpha in place, through the ref receiver, toward targetAlpha by deltaTime ·
	/// iDT · fadeSpeed · 10 per call, clamping at the target so it never overshoots.
	/// </summary>
	public static void Fade(this ref Color fadeColor, float fadeSpeed, float targetAlpha)
	{
		float alphaStep = Time.deltaTime * SoccerUtilities.iDT * fadeSpeed * 10.0f;
		if (fadeColor.a > targetAlpha)
		{
			fadeColor.a -= alphaStep;
			if (fadeColor.a < targetAlpha)
			{
				fadeColor.a = targetAlpha;
			}
		}
		else if (fadeColor.a < targetAlpha)
		{
			fadeColor.a += alphaStep;
			if (fadeColor.a > targetAlpha)
			{
				fadeColor.a = targetAlpha;
			}
		}
	}
}
