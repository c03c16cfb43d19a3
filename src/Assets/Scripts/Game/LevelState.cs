/*
 * The states of a level, driven by the LevelController.
 */
public enum LevelState
{
	INTRO,
	IN_GAME_INTRO,
	START,
	BUYBALL,
	TUTORIAL,
	IDLE,
	WAITFORDRAG,
	DRAG,
	WAITFORPLAYER,
	SHOOT,
	BALLMOVING,
	GOAL,
	GAMEOVER,
	PAUSE
}
