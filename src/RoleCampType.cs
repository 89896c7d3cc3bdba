/// <summary>
/// The side of a fight role: camp 2 is the enemy side (FightGameObjectManager turns camp 2 to face
/// the other side; FightRolePathObj shows it the enemy blood bar).
/// </summary>
public enum RoleCampType
{
    Enemy = 2,
}
