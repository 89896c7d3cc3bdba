/*
 * Exposes Manager to Lua as a subclass of Base with two metamethods, so Lua's == and tostring work
 * on it. Register sets this up on a LuaState, and Lua then calls op_Equality whenever it compares
 * two values with ==.
 */
using LuaInterface;

public class ManagerWrap
{
    public ManagerWrap()
    {
    }

    public static void Register(LuaInterface.LuaState L)
    {
        L.BeginClass(typeof(Manager), typeof(Base), "Manager");
        L.RegFunction("__eq", new LuaInterface.LuaCSFunction(ManagerWrap.op_Equality));
        L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(ToLua.op_ToString));
        L.EndClass();
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int op_Equality(System.IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 2);
            // If an argument isn't a UnityEngine.Object, the cast throws, and the catch below
            // reports it.
            UnityEngine.Object obj = (UnityEngine.Object) ToLua.ToObject(L, 1);
            UnityEngine.Object obj2 = (UnityEngine.Object) ToLua.ToObject(L, 2);
            // Unity's overloaded == is used, so a destroyed object compares equal to nil.
            bool b = obj == obj2;
            LuaDLL.lua_pushboolean(L, b);
            return 1;
        }
        catch (System.Exception e)
        {
            // Turns the exception into a Lua error so it does not cross the native boundary.
            return LuaDLL.toluaL_exception(L, e);
        }
    }
}
