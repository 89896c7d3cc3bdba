// Stand-in for the ToLua runtime (LuaInterface), written from its callers; Lua work is handed to KeraLua.
// Reading and pushing values for the wraps, and the type checks they use to pick overloads.
using System;
using System.Collections;
using System.Globalization;
using UnityEngine;
using KLua = KeraLua.Lua;
using LuaType = KeraLua.LuaType;

namespace LuaInterface
{
    public static class ToLua
    {
        // Userdata -> the C# object; numbers, strings and booleans -> their value; anything else -> null.
        public static object ToObject(IntPtr L, int stackPos)
        {
            KLua l = LuaState.Api(L);
            LuaType t = l.Type(stackPos);
            if (t == LuaType.Table || t == LuaType.Function) return null;
            return LuaState.Get(L).ToVar(l, stackPos);
        }

        public static object ToVarObject(IntPtr L, int stackPos)
        {
            return LuaState.Get(L).ToVar(LuaState.Api(L), stackPos);
        }

        public static void CheckArgsCount(IntPtr L, int count)
        {
            int n = LuaState.Api(L).GetTop();
            if (n != count) throw new LuaException("wrong number of arguments: expected " + count + ", got " + n);
        }

        // nil -> null for reference types; an enum also accepts a number.
        public static object CheckObject(IntPtr L, int stackPos, Type type)
        {
            KLua l = LuaState.Api(L);
            LuaType t = l.Type(stackPos);
            object o;
            if (t == LuaType.Nil || t == LuaType.None)
            {
                if (!type.IsValueType) return null;
            }
            else if (LuaState.Get(L).TryGetObject(l, stackPos, out o))
            {
                if (type.IsInstanceOfType(o)) return o;
            }
            else if (type.IsEnum && t == LuaType.Number)
            {
                return Enum.ToObject(type, (long)l.ToNumber(stackPos));
            }
            throw ArgError(L, stackPos, type.Name);
        }

        public static object CheckObject<T>(IntPtr L, int stackPos)
        {
            return CheckObject(L, stackPos, typeof(T));
        }

        // nil -> null; numbers are converted.
        public static string CheckString(IntPtr L, int stackPos)
        {
            KLua l = LuaState.Api(L);
            LuaType t = l.Type(stackPos);
            if (t == LuaType.Nil || t == LuaType.None) return null;
            if (t == LuaType.String || t == LuaType.Number) return ToString(L, stackPos);
            throw ArgError(L, stackPos, "string");
        }

        public static string ToString(IntPtr L, int stackPos)
        {
            KLua l = LuaState.Api(L);
            LuaType t = l.Type(stackPos);
            if (t == LuaType.String) return l.ToString(stackPos, false);
            if (t == LuaType.Number)
            {
                l.PushCopy(stackPos);
                string s = l.ToString(-1, false);
                l.Pop(1);
                return s;
            }
            object o = ToObject(L, stackPos);
            return o == null ? null : o.ToString();
        }

        // __tostring: the C# object's ToString().
        public static int op_ToString(IntPtr L)
        {
            object o = ToObject(L, 1);
            LuaState.Api(L).PushString(o == null ? "null" : o.ToString());
            return 1;
        }

        public static LuaFunction CheckLuaFunction(IntPtr L, int stackPos)
        {
            return (LuaFunction)CheckRef(L, stackPos, LuaType.Function, "function");
        }

        public static LuaTable CheckLuaTable(IntPtr L, int stackPos)
        {
            return (LuaTable)CheckRef(L, stackPos, LuaType.Table, "table");
        }

        static object CheckRef(IntPtr L, int stackPos, LuaType type, string name)
        {
            KLua l = LuaState.Api(L);
            LuaType t = l.Type(stackPos);
            if (t == LuaType.Nil || t == LuaType.None) return null;
            if (t != type) throw ArgError(L, stackPos, name);
            return LuaState.Get(L).ToVar(l, stackPos);
        }

        public static void Push(IntPtr L, object o) { PushVar(L, o); }
        public static void Push(IntPtr L, UnityEngine.Object o) { PushVar(L, o); }
        public static void Push(IntPtr L, Enum e) { PushVar(L, e); }
        public static void Push(IntPtr L, Array a) { PushVar(L, a); }
        public static void Push(IntPtr L, IEnumerator e) { PushVar(L, e); }
        public static void Push(IntPtr L, Vector3 v) { PushVar(L, v); }
        public static void PushObject(IntPtr L, object o) { PushVar(L, o); }
        public static void PushSealed<T>(IntPtr L, T o) { PushVar(L, o); }

        static void PushVar(IntPtr L, object o)
        {
            LuaState.Get(L).PushVar(LuaState.Api(L), o);
        }

        // A table {x, y, z} (what Push gives) or a Vector3 userdata; nil -> zero.
        public static Vector3 ToVector3(IntPtr L, int stackPos)
        {
            KLua l = LuaState.Api(L);
            object o;
            if (l.Type(stackPos) == LuaType.Table)
                return new Vector3(Field(l, stackPos, "x"), Field(l, stackPos, "y"), Field(l, stackPos, "z"));
            if (LuaState.Get(L).TryGetObject(l, stackPos, out o) && o is Vector3) return (Vector3)o;
            if (l.Type(stackPos) == LuaType.Nil) return Vector3.zero;
            throw ArgError(L, stackPos, "Vector3");
        }

        static float Field(KLua l, int table, string key)
        {
            table = l.AbsIndex(table);
            l.PushString(key);
            l.RawGet(table);
            float f = (float)l.ToNumber(-1);
            l.Pop(1);
            return f;
        }

        public static T[] CheckNumberArray<T>(IntPtr L, int stackPos) { return (T[])CheckArray(L, stackPos, typeof(T)); }
        public static string[] CheckStringArray(IntPtr L, int stackPos) { return (string[])CheckArray(L, stackPos, typeof(string)); }
        public static T[] CheckStructArray<T>(IntPtr L, int stackPos) { return (T[])CheckArray(L, stackPos, typeof(T)); }
        public static T[] CheckObjectArray<T>(IntPtr L, int stackPos) { return (T[])CheckArray(L, stackPos, typeof(T)); }
        public static object[] CheckObjectArray(IntPtr L, int stackPos) { return (object[])CheckArray(L, stackPos, typeof(object)); }

        // A Lua table (a sequence) or a userdata holding a C# array; nil -> null. For a delegate
        // element type, Lua functions become delegates.
        static Array CheckArray(IntPtr L, int stackPos, Type elementType)
        {
            KLua l = LuaState.Api(L);
            LuaState s = LuaState.Get(L);
            LuaType t = l.Type(stackPos);
            object o;
            if (t == LuaType.Nil || t == LuaType.None) return null;
            if (s.TryGetObject(l, stackPos, out o) && o is Array)
            {
                Array src = (Array)o;
                if (src.GetType().GetElementType() == elementType) return src;
                Array copy = Array.CreateInstance(elementType, src.Length);
                for (int i = 0; i < src.Length; i++) copy.SetValue(ChangeType(src.GetValue(i), elementType), i);
                return copy;
            }
            if (t != LuaType.Table) throw ArgError(L, stackPos, elementType.Name + "[]");
            stackPos = l.AbsIndex(stackPos);
            int n = (int)l.RawLen(stackPos);
            Array a = Array.CreateInstance(elementType, n);
            for (int i = 0; i < n; i++)
            {
                l.RawGetInteger(stackPos, i + 1);
                object v = typeof(Delegate).IsAssignableFrom(elementType) && l.Type(-1) == LuaType.Function
                    ? s.GetDelegate(l, -1, elementType) : s.ToVar(l, -1);
                l.Pop(1);
                a.SetValue(ChangeType(v, elementType), i);
            }
            return a;
        }

        // A Lua function -> a delegate of that type calling it; nil -> null.
        public static Delegate CheckDelegate(Type t, IntPtr L, int stackPos)
        {
            KLua l = LuaState.Api(L);
            LuaType lt = l.Type(stackPos);
            object o;
            if (lt == LuaType.Nil || lt == LuaType.None) return null;
            if (lt == LuaType.Function) return LuaState.Get(L).GetDelegate(l, stackPos, t);
            if (LuaState.Get(L).TryGetObject(l, stackPos, out o) && t.IsInstanceOfType(o)) return (Delegate)o;
            throw ArgError(L, stackPos, t.Name);
        }

        public static Delegate CheckDelegate<T>(IntPtr L, int stackPos)
        {
            return CheckDelegate(typeof(T), L, stackPos);
        }

        // Frees the userdata at slot 1: Lua keeps the userdata, C# forgets the object.
        public static void Destroy(IntPtr L)
        {
            LuaState.Get(L).Release(LuaState.Api(L).ToUserData(1));
        }

        internal static object ChangeType(object v, Type t)
        {
            if (v == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t.IsInstanceOfType(v)) return v;
            if (t.IsEnum) return Enum.ToObject(t, Convert.ToInt64(v, CultureInfo.InvariantCulture));
            return Convert.ChangeType(v, t, CultureInfo.InvariantCulture);
        }

        internal static LuaException ArgError(IntPtr L, int stackPos, string expected)
        {
            KLua l = LuaState.Api(L);
            object o;
            string got = LuaState.Get(L).TryGetObject(l, stackPos, out o) && o != null ? o.GetType().Name : l.TypeName(l.Type(stackPos));
            return new LuaException("bad argument #" + stackPos + " (" + expected + " expected, got " + got + ")");
        }
    }

    public static class TypeChecker
    {
        public static bool CheckTypes<T1>(IntPtr L, int begin)
        {
            return Is<T1>(L, begin);
        }

        public static bool CheckTypes<T1, T2>(IntPtr L, int begin)
        {
            return Is<T1>(L, begin) && Is<T2>(L, begin + 1);
        }

        public static bool CheckEnumType(Type t, IntPtr L, int pos)
        {
            object o;
            return LuaState.Get(L).TryGetObject(LuaState.Api(L), pos, out o) && o != null && o.GetType() == t;
        }

        static bool Is<T>(IntPtr L, int pos)
        {
            if (TypeTraits<T>.Check != null) return TypeTraits<T>.Check(L, pos);
            Type t = typeof(T);
            KLua l = LuaState.Api(L);
            LuaType lt = l.Type(pos);
            if (t == typeof(string)) return lt == LuaType.String || lt == LuaType.Nil;
            if (t == typeof(bool)) return lt == LuaType.Boolean;
            if (t.IsPrimitive) return lt == LuaType.Number;
            if (t == typeof(LuaFunction)) return lt == LuaType.Function || lt == LuaType.Nil;
            if (t == typeof(LuaTable)) return lt == LuaType.Table || lt == LuaType.Nil;
            if (t == typeof(Vector3) && lt == LuaType.Table) return true;
            if (lt == LuaType.Nil) return !t.IsValueType;
            object o;
            return LuaState.Get(L).TryGetObject(l, pos, out o) && t.IsInstanceOfType(o);
        }
    }

    // Set by the enum wraps.
    public static class TypeTraits<T>
    {
        public static Func<IntPtr, int, bool> Check;
    }

    public static class StackTraits<T>
    {
        public static Action<IntPtr, T> Push;
    }
}
