/// <summary>
/// The customizable parts of a player. Each CustomizablePart is one of them.
/// </summary>
public enum CustomizableType {
	SKIN,
	EYES,
	HAIR,
	OUTFIT
}
