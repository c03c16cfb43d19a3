//the kinds of enemies; the value indexes Enemy.timeBonus
public enum EnemyType {
    NORMAL = 0,
    HEAVY = 1,
    KEEPER = 2,
    REFEREE = 3,
    MASCOT = 4
}
