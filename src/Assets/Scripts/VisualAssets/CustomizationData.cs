/*
 * Holds a per-part customization map keyed by CustomizableType, plus a skin color stored as an
 * int.
 */
using UnityEngine;
using System.Collections.Generic;

public class CustomizationData{

	public CustomizationData(Dictionary<CustomizableType, CustomizationInfo> content) {
		this.content = content;
	}

	public Dictionary<CustomizableType, CustomizationInfo> content {
		get;
		private set;
	}

	public int skinColor {
		get;
		set;
	}
}
