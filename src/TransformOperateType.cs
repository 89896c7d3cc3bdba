/// <summary>
/// Which vector of a Transform (or RectTransform, the RT members) GameObjectTool.SetVector and
/// GetVector read or write.
/// </summary>
public enum TransformOperateType
{
    Position,
    Rotation,
    EulerAngles,
    LocalPosition,
    LocalRotation,
    LocalEulerAngles,
    LocalScale,
    RTPosition,
    RTSizeDelta,
    RTPivot,
}
