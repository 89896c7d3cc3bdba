using System;
using LuaInterface;
using UnityEngine;

namespace LuaFramework
{
    /// <summary>
    /// Owns the Lua state: binds the C# classes, runs the Lua files under
    /// Util.DataPath + AppConst.LuaTempDir and calls Lua functions for the C# side.
    /// </summary>
    public class LuaManager : Manager
    {
        private LuaState lua;

        public void InitStart()
        {
            lua = new LuaState();
            lua.AddSearchPath(Util.DataPath + AppConst.LuaTempDir);
            LuaBinder.Bind(lua);
            lua.Start();
        }

        /// <summary>
        /// Runs a Lua file, e.g. "Logic/Game" for Lua/Logic/Game.lua.
        /// </summary>
        public void DoFile(string filename)
        {
            lua.DoFile(filename);
        }

        /// <summary>
        /// Calls a function by its dotted name; null when Lua is not running, the function is
        /// missing or it raised an error (which is logged).
        /// </summary>
        public object[] CallFunction(string funcName, params object[] args)
        {
            if (lua == null)
            {
                return null;
            }
            LuaFunction func = lua.GetFunction(funcName, false);
            if (func == null)
            {
                return null;
            }
            try
            {
                return func.LazyCall(args);
            }
            catch (LuaException e)
            {
                Debug.LogError(e.Message);
                return null;
            }
            finally
            {
                func.Dispose();
            }
        }

        public void Close()
        {
            if (lua != null)
            {
                lua.Dispose();
                lua = null;
            }
        }
    }
}
