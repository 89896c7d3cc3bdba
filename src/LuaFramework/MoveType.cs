namespace LuaFramework
{
    /// <summary>
    /// The place of an XuanZhuanJYMove slot in the rotating picker: left or right of the selected
    /// slot (clicking those turns the picker), or the selected one.
    /// </summary>
    public enum MoveType
    {
        Left,
        Selct,
        Right,
    }
}
