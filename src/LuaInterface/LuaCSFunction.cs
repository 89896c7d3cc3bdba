using System;
using System.Runtime.CompilerServices;

namespace LuaInterface
{
    using System;

    /*
	** Event codes
	*/
    public enum EventOp
    {
        None = 0,
        Add = 1,
        Sub = 2,
    }

    public static class ToLuaFlags
    {
        /// <summary>
        /// Distinct bits, so flags can be combined with bitwise OR.
        /// </summary>
        public const int INDEX_ERROR = 1;
        public const int USE_INT64 = 2;
    }

    /// <summary>
    /// thread status; 0 is OK 
    /// </summary>
    public enum LuaThreadStatus
    {
        LUA_YIELD = 1,
        LUA_ERRRUN = 2,
        LUA_ERRSYNTAX = 3,
        LUA_ERRMEM = 4,
        LUA_ERRERR = 5,
    }

    /// <summary>
    /// C function type
    /// </summary>
    /// <param name="luaState">Lua state pointer</param>
    /// <returns>The number of lua function return values</returns>
    public delegate int LuaCSFunction(IntPtr luaState);


    /// <summary>
    /// The record is passed by reference, so the hook reads and writes the caller's own record.
    /// </summary>
    public delegate void LuaHook(IntPtr L, ref Lua_Debug ar);
}
