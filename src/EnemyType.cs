/// <summary>
/// Five enemy kinds; the battle's enemy template is set to F117.
/// </summary>
public enum EnemyType { communicationTower, helicopter, F117, F17, S37 }
