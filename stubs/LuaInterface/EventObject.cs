// Stand-in for the ToLua runtime (LuaInterface), written from its callers; Lua work is handed to KeraLua.
// The objects bound by LuaInterface_EventObjectWrap, _LuaConstructorWrap and _LuaFieldWrap.
using System;
using System.Reflection;

namespace LuaInterface
{
    // What Lua's "event + f" / "event - f" hands to an event setter.
    public class EventObject
    {
        public EventOp op = EventOp.None;
        public Delegate func;
        public Type type;

        public EventObject(Type t)
        {
            type = t;
        }
    }

    // ctor:Call(args...) makes the object.
    public class LuaConstructor
    {
        ConstructorInfo method;

        public LuaConstructor(ConstructorInfo method)
        {
            this.method = method;
        }

        public int Call(IntPtr L)
        {
            ParameterInfo[] ps = method.GetParameters();
            ToLua.CheckArgsCount(L, ps.Length + 1);
            object[] args = new object[ps.Length];
            for (int i = 0; i < ps.Length; i++) args[i] = ToLua.ChangeType(ToLua.ToVarObject(L, i + 2), ps[i].ParameterType);
            ToLua.Push(L, method.Invoke(args));
            return 1;
        }

        public void Destroy()
        {
            method = null;
        }
    }

    // field:Get(obj) and field:Set(obj, value); a static field takes no obj.
    public class LuaField
    {
        FieldInfo field;

        public LuaField(FieldInfo field)
        {
            this.field = field;
        }

        public int Get(IntPtr L)
        {
            ToLua.Push(L, field.GetValue(field.IsStatic ? null : ToLua.ToObject(L, 2)));
            return 1;
        }

        public int Set(IntPtr L)
        {
            object value = ToLua.ChangeType(ToLua.ToVarObject(L, LuaDLL.lua_gettop(L)), field.FieldType);
            field.SetValue(field.IsStatic ? null : ToLua.ToObject(L, 2), value);
            return 0;
        }
    }
}
