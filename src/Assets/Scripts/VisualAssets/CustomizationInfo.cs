/*
 * Describes how one customizable part is drawn: either a single replacement sprite or a map from
 * original to replacement sprites, with a tint and an HD flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class CustomizationInfo{

	public bool hairRendererEnabled {
		get;
		set;
	}

	public CustomizationInfo(Sprite replacementSprite, bool isHD = false, bool hairRendererEnabled = true) {
		this.replacementSprite = replacementSprite;
		this.isHD = isHD;
		this.hairRendererEnabled = hairRendererEnabled;

		spriteColor = Color.white;
	}

	/// <summary>
	/// Chains to the single-sprite constructor, which sets white and enables hair, then overrides
	/// the tint.
	/// </summary>
	public CustomizationInfo(Sprite replacementSprite, Color spriteColor, bool isHD = false) : this(replacementSprite, isHD) {
		this.spriteColor = spriteColor;
	}

	/// <summary>
	/// Leaves replacementSprite null and hairRendererEnabled false, since only the single-sprite
	/// constructor sets them.
	/// </summary>
	public CustomizationInfo(Dictionary<Sprite, Sprite> sprites, bool isHD = false) {
		this.sprites = sprites;
		this.isHD = isHD;
		spriteColor = Color.white;
	}

	public CustomizationInfo(Dictionary<Sprite, Sprite> sprites, Color spriteColor, bool isHD = false) : this(sprites, isHD) {
		this.spriteColor = spriteColor;
	}


	public bool isHD {
		get;
		private set;
	}

	public Color spriteColor {
		get;
		private set;
	}

	public Sprite replacementSprite {
		get;
		private set;
	}

	public Dictionary<Sprite, Sprite> sprites {
		get;
		private set;
	}
}
