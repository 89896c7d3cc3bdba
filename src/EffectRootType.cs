/// <summary>
/// Where FightGameObjectManager places an effect on a fight role: under the role's head, hit or
/// root point, or in the world at that point (RootWorldYZero: at the root, on the ground).
/// </summary>
public enum EffectRootType
{
    Head,
    Hit,
    Root,
    HeadWorld,
    HitWorld,
    RootWorld,
    RootWorldYZero,
}
