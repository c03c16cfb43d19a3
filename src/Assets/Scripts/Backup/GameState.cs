/// <summary>
/// Whether play is in the menus or in a running level.
/// </summary>
public enum GameState
{
    MENU,
    INGAME
}
