/*
 * How the player aims and shoots:
 * DIRECT: drag on the player, release to shoot.
 * MOUSE_RELATIVE: the mouse is the aim point, a click shoots.
 * PAD_ONSCREEN: the on-screen analog pad (HudAnalogPadRelative).
 */
public enum ControlState
{
	DIRECT,
	MOUSE_RELATIVE,
	PAD_ONSCREEN
}
