// Stand-in for TweenPosition, TweenScale, TweenAlpha (NGUI): real tweens of the local position, the local scale, and the alpha of the SpriteRenderer (else the Renderer's material).
using UnityEngine;

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;
	public bool worldSpace = false;

	public Vector3 value
	{
		get { return worldSpace ? transform.position : transform.localPosition; }
		set { if (worldSpace) transform.position = value; else transform.localPosition = value; }
	}

	protected override void OnUpdate(float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }

	public void SetStartToCurrentValue() { from = value; }
	public void SetEndToCurrentValue() { to = value; }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	public Vector3 value { get { return transform.localScale; } set { transform.localScale = value; } }

	protected override void OnUpdate(float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }

	public void SetStartToCurrentValue() { from = value; }
	public void SetEndToCurrentValue() { to = value; }
}

public class TweenAlpha : UITweener
{
	[Range(0f, 1f)] public float from = 1f;
	[Range(0f, 1f)] public float to = 1f;

	public float value
	{
		get
		{
			SpriteRenderer sr = GetComponent<SpriteRenderer>();
			if (sr != null) return sr.color.a;
			Renderer r = GetComponent<Renderer>();
			return r != null ? r.material.color.a : 1f;
		}
		set
		{
			SpriteRenderer sr = GetComponent<SpriteRenderer>();
			if (sr != null) { Color c = sr.color; c.a = value; sr.color = c; return; }
			Renderer r = GetComponent<Renderer>();
			if (r != null) { Color c = r.material.color; c.a = value; r.material.color = c; }
		}
	}

	protected override void OnUpdate(float factor, bool isFinished) { value = Mathf.Lerp(from, to, factor); }

	public void SetStartToCurrentValue() { from = value; }
	public void SetEndToCurrentValue() { to = value; }
}
