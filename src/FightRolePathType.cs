/// <summary>
/// The parts of a fight role that FightRolePathObj finds and keeps; Max is their count.
/// </summary>
public enum FightRolePathType
{
    Parent,
    Role,
    Hit,
    Head,
    UI,
    Blood,
    Hud,
    Max,
}
