using UnityEngine;

public static class ColorExtension
{
	
	public static void Fade(this ref Color fadeColor, float fadeSpeed, float targetAlpha)
	{
		float tDT = Time.deltaTime * SoccerUtilities.iDT * fadeSpeed * 10.0f;
		if (fadeColor.a > targetAlpha)
		{
			fadeColor.a -= tDT;
			if (fadeColor.a < targetAlpha)
			{
				fadeColor.a = targetAlpha;
			}
		}
		else if (fadeColor.a < targetAlpha)
		{
			fadeColor.a += tDT;
			if (fadeColor.a > targetAlpha)
			{
				fadeColor.a = targetAlpha;
			}
		}
	}
}
