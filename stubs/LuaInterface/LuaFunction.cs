// Stand-in for the ToLua runtime (LuaInterface), written from its callers; Lua work is handed to KeraLua.
// Lua functions and tables held by C# (registry references), and the exception for Lua errors.
using System;
using KLua = KeraLua.Lua;
using LuaStatus = KeraLua.LuaStatus;
using LuaRegistry = KeraLua.LuaRegistry;

namespace LuaInterface
{
    public class LuaException : Exception
    {
        public LuaException(string message) : base(message)
        {
        }
    }

    // A registry reference to a Lua value; Dispose releases it.
    public abstract class LuaBaseRef : IDisposable
    {
        internal LuaState state;
        internal int reference;

        internal LuaBaseRef(LuaState state, int reference)
        {
            this.state = state;
            this.reference = reference;
        }

        internal bool Alive { get { return state != null && state.lua != null; } }

        public virtual void Dispose()
        {
            if (Alive) state.lua.Unref(LuaRegistry.Index, reference);
            state = null;
        }

        internal void Push(KLua l)
        {
            if (Alive) LuaState.GetRef(l, reference); else l.PushNil();
        }
    }

    public class LuaFunction : LuaBaseRef
    {
        internal LuaFunction(LuaState state, int reference) : base(state, reference)
        {
        }

        public void Call()
        {
            Run(false, null);
        }

        public void Call<T1>(T1 arg1)
        {
            Run(false, new object[] { arg1 });
        }

        public void Call<T1, T2>(T1 arg1, T2 arg2)
        {
            Run(false, new object[] { arg1, arg2 });
        }

        public void Call<T1, T2, T3>(T1 arg1, T2 arg2, T3 arg3)
        {
            Run(false, new object[] { arg1, arg2, arg3 });
        }

        // All results, converted as ToLua.ToVarObject does; null when the function was disposed.
        public object[] LazyCall(params object[] args)
        {
            return Run(true, args);
        }

        // Body of the delegates made by ToLua.CheckDelegate.
        internal object Invoke(Type returnType, object[] args)
        {
            object[] r = Run(returnType != typeof(void), args);
            return returnType == typeof(void) ? null : ToLua.ChangeType(r != null && r.Length > 0 ? r[0] : null, returnType);
        }

        object[] Run(bool results, object[] args)
        {
            if (!Alive)
            {
                UnityEngine.Debug.LogError("LuaFunction has been disposed");
                return null;
            }
            KLua l = state.lua;
            int top = l.GetTop();
            int n = args == null ? 0 : args.Length;
            try
            {
                l.CheckStack(n + 2);
                Push(l);
                for (int i = 0; i < n; i++) state.PushVar(l, args[i]);
                if (l.PCall(n, results ? -1 : 0, 0) != LuaStatus.OK) throw LuaState.PopError(l);
                if (!results) return null;
                object[] r = new object[l.GetTop() - top];
                for (int i = 0; i < r.Length; i++) r[i] = state.ToVar(l, top + 1 + i);
                return r;
            }
            finally
            {
                l.SetTop(top);
            }
        }
    }

    public class LuaTable : LuaBaseRef
    {
        internal LuaTable(LuaState state, int reference) : base(state, reference)
        {
        }

        // Raw access to a field; the value is converted as ToLua.ToVarObject does.
        public object this[string key]
        {
            get
            {
                if (!Alive) return null;
                KLua l = state.lua;
                Push(l);
                l.PushString(key);
                l.RawGet(-2);
                object v = state.ToVar(l, -1);
                l.Pop(2);
                return v;
            }
            set
            {
                if (!Alive) return;
                KLua l = state.lua;
                Push(l);
                state.PushVar(l, value);
                LuaState.SetRaw(l, -2, key);
                l.Pop(1);
            }
        }
    }
}
