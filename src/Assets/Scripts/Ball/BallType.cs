/*
 * The balls a level can be played with. The value is the id of the ball in the save game.
 */
public enum BallType
{
	NORMAL = 0,
	TIME = 1,
	DECEPTION = 2
}
