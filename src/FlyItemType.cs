/// <summary>
/// The kinds of fly items (LineFlyItem, ParabolaFlyItem, CrossFlyItem, ChainFlyItem).
/// </summary>
public enum FlyItemType
{
    Line,
    Parabola,
    Cross,
    Chain,
}
