/*
 * Bind fills a new Lua state with the C# classes it may use: each wrap's Register runs between a
 * BeginModule and its matching EndModule. The result is a global block that holds the plain wraps
 * plus two nested blocks for the LuaFramework and LuaInterface wraps. LuaManager.InitStart calls
 * Bind after adding the Lua search path and before lua.Start.
 */
using LuaInterface;

/// <summary>
/// Registers every bound C# class with Lua. The wraps named LuaFramework_X and LuaInterface_X
/// register inside the module of that name, so Lua reaches them as LuaFramework.X or
/// LuaInterface.X (and as X where that global name is free).
/// </summary>
public static class LuaBinder
{
    /// <summary>
    /// Registration order decides nesting, not class names. A new wrap must be added inside the
    /// block of the module it belongs to, or Lua finds it under the wrong table.
    /// </summary>
    public static void Bind(LuaState L)
    {
        // The null module opened here stays open until the last EndModule, so both named modules
        // below nest inside it.
        L.BeginModule(null);
        BaseWrap.Register(L);
        BetterOutlineWrap.Register(L);
        BigNumberCalTypeWrap.Register(L);
        BigNumberWrap.Register(L);
        ChangJingMoveWrap.Register(L);
        ClassNameMappingManagerWrap.Register(L);
        DontDestroyOnLoadWrap.Register(L);
        DragImagePosToolWrap.Register(L);
        EffectRootTypeWrap.Register(L);
        FightRolePathTypeWrap.Register(L);
        FightSpawnListWrap.Register(L);
        FightSpawnObjWrap.Register(L);
        FightSpawnPoolWrap.Register(L);
        FlyItemTypeWrap.Register(L);
        FollowCameraWrap.Register(L);
        FollowUIWrap.Register(L);
        HUDTextFactoryWrap.Register(L);
        HUDTextWrap.Register(L);
        LookAtWrap.Register(L);
        ManagerWrap.Register(L);
        MoveModelWrap.Register(L);
        MoveWorldToUIWrap.Register(L);
        SceneMoveWrap.Register(L);
        ShadowControllerWrap.Register(L);
        // This is opened while the null module is still open, and it is closed by the EndModule
        // after the last LuaFramework wrap.
        L.BeginModule("LuaFramework");
        LuaFramework_AppConstWrap.Register(L);
        LuaFramework_ChainFlyItemWrap.Register(L);
        LuaFramework_ChannelTypeWrap.Register(L);
        LuaFramework_ConfigManagerWrap.Register(L);
        LuaFramework_ControlXZMoveWrap.Register(L);
        LuaFramework_CrossFlyItemWrap.Register(L);
        LuaFramework_DragLuaBehaviourWrap.Register(L);
        LuaFramework_GameManagerWrap.Register(L);
        LuaFramework_LineFlyItemWrap.Register(L);
        LuaFramework_LoginResultMsgWrap.Register(L);
        LuaFramework_LuaBehaviourWrap.Register(L);
        LuaFramework_RoleBehaviourWrap.Register(L);
        LuaFramework_RotateDiskWrap.Register(L);
        LuaFramework_SDKManagerWrap.Register(L);
        LuaFramework_SDKMsgWrap.Register(L);
        LuaFramework_ScrollDragPositionWrap.Register(L);
        LuaFramework_ShakeCameraWrap.Register(L);
        LuaFramework_WebToolWrap.Register(L);
        LuaFramework_XuanZhuanJYMoveWrap.Register(L);
        L.EndModule();
        // This is a sibling of LuaFramework: that module was closed just above, so this one does
        // not nest inside it.
        L.BeginModule("LuaInterface");
        LuaInterface_EventObjectWrap.Register(L);
        LuaInterface_LuaConstructorWrap.Register(L);
        LuaInterface_LuaFieldWrap.Register(L);
        L.EndModule();
        // This closes the module opened first with null. Without it the Begin and End calls would
        // not pair up.
        L.EndModule();
    }
}
