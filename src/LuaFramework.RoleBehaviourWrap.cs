/*
 * Exposes LuaFramework.RoleBehaviour to Lua scripts through the ToLua binding layer. Register
 * declares the class with View as its base and binds each Lua-visible name to one static callback.
 * It also binds equality and tostring metamethods and three getter/setter property pairs. Each
 * callback receives only the raw Lua state pointer, reads its receiver from stack slot 1 and any
 * further arguments from later slots, forwards the call to the RoleBehaviour instance, pushes any
 * result and returns how many values it left for Lua. Exceptions inside a callback are caught and
 * handed to toluaL_exception, so they surface as Lua errors.
 */
using System;
using LuaInterface;
using UnityEngine;

public class LuaFramework_RoleBehaviourWrap
{
	/// <summary>
	/// Must run for a LuaState before Lua code can use RoleBehaviour there; every RegFunction and
	/// RegVar call attaches to the class opened by BeginClass, so they have to stay between
	/// BeginClass and EndClass.
	/// </summary>
	public static void Register(LuaState L)
	{
		// The second argument records View as the base type and the third is the name the class is
		// known by in Lua.
		L.BeginClass(typeof(LuaFramework.RoleBehaviour), typeof(View), "RoleBehaviour");
		L.RegFunction("Oberver", LuaFramework_RoleBehaviourWrap.Oberver);
		L.RegFunction("Oberver2", LuaFramework_RoleBehaviourWrap.Oberver2);
		L.RegFunction("SetOutLine", LuaFramework_RoleBehaviourWrap.SetOutLine);
		L.RegFunction("MoveTo", LuaFramework_RoleBehaviourWrap.MoveTo);
		L.RegFunction("StopMove", LuaFramework_RoleBehaviourWrap.StopMove);
		L.RegFunction("IsMoveEnd", LuaFramework_RoleBehaviourWrap.IsMoveEnd);
		L.RegFunction("Repel", LuaFramework_RoleBehaviourWrap.Repel);
		L.RegFunction("StopRepel", LuaFramework_RoleBehaviourWrap.StopRepel);
		L.RegFunction("Teleport", LuaFramework_RoleBehaviourWrap.Teleport);
		L.RegFunction("StopTeleport", LuaFramework_RoleBehaviourWrap.StopTeleport);
		L.RegFunction("Die", LuaFramework_RoleBehaviourWrap.Die);
		L.RegFunction("StopDie", LuaFramework_RoleBehaviourWrap.StopDie);
		L.RegFunction("RotateTo", LuaFramework_RoleBehaviourWrap.RotateTo);
		L.RegFunction("IsRotateEnd", LuaFramework_RoleBehaviourWrap.IsRotateEnd);
		L.RegFunction("PlayAni", LuaFramework_RoleBehaviourWrap.PlayAni);
		L.RegFunction("IsPlayAniEnd", LuaFramework_RoleBehaviourWrap.IsPlayAniEnd);
		L.RegFunction("StopAni", LuaFramework_RoleBehaviourWrap.StopAni);
		L.RegFunction("GetAniTime", LuaFramework_RoleBehaviourWrap.GetAniTime);
		L.RegFunction("GetAnimationState", LuaFramework_RoleBehaviourWrap.GetAnimationState);
		L.RegFunction("GetObjID", LuaFramework_RoleBehaviourWrap.GetObjID);
		L.RegFunction("SetObjID", LuaFramework_RoleBehaviourWrap.SetObjID);
		L.RegFunction("ReleaseEffect", LuaFramework_RoleBehaviourWrap.ReleaseEffect);
		L.RegFunction("Reset", LuaFramework_RoleBehaviourWrap.Reset);
		L.RegFunction("SetSpeed", LuaFramework_RoleBehaviourWrap.SetSpeed);
		L.RegFunction("GetTimeGap", LuaFramework_RoleBehaviourWrap.GetTimeGap);
		// __eq routes Lua's == on two RoleBehaviour values through op_Equality below; __tostring
		// reuses ToLua's shared converter instead of a wrapper of its own.
		L.RegFunction("__eq", LuaFramework_RoleBehaviourWrap.op_Equality);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// Each RegVar pairs a getter with a setter, so reading role.Funcs in Lua runs get_Funcs
		// and assigning to it runs set_Funcs.
		L.RegVar("Funcs", LuaFramework_RoleBehaviourWrap.get_Funcs, LuaFramework_RoleBehaviourWrap.set_Funcs);
		L.RegVar("Functions", LuaFramework_RoleBehaviourWrap.get_Functions, LuaFramework_RoleBehaviourWrap.set_Functions);
		L.RegVar("FightRoleType", LuaFramework_RoleBehaviourWrap.get_FightRoleType, LuaFramework_RoleBehaviourWrap.set_FightRoleType);
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks the method as a callback invoked from native code; every wrapper below
	/// carries it for the same reason.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Oberver(IntPtr L)
	{
		// Holds the count of values left on the Lua stack for the caller, or whatever
		// toluaL_exception returns on failure.
		int result;
		try
		{
			// Exactly one value, the receiver, must be on the stack, so calling role.Oberver()
			// with a dot instead of role:Oberver() leaves zero values and fails here.
			ToLua.CheckArgsCount(L, 1);
			// CheckObject raises an error when slot 1 is not a RoleBehaviour, which is what makes
			// the cast on this line hold.
			LuaFramework.RoleBehaviour roleBehaviour = (LuaFramework.RoleBehaviour)ToLua.CheckObject<LuaFramework.RoleBehaviour>(L, 1);
			roleBehaviour.Oberver();
			// Zero tells Lua that nothing was pushed, so the call yields no values.
			result = 0;
		}
		catch (Exception e)
		{
			// Any exception, including the argument check failures above, is turned into a Lua
			// error; the value returned here is what goes back to Lua.
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Oberver2(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			LuaFramework.RoleBehaviour roleBehaviour = (LuaFramework.RoleBehaviour)ToLua.CheckObject<LuaFramework.RoleBehaviour>(L, 1);
			roleBehaviour.Oberver2();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int SetOutLine(IntPtr L)
	{
		int result;
		try
		{
			// Two slots are expected: the receiver and one numeric duration.
			ToLua.CheckArgsCount(L, 2);
			LuaFramework.RoleBehaviour roleBehaviour = (LuaFramework.RoleBehaviour)ToLua.CheckObject<LuaFramework.RoleBehaviour>(L, 1);
			// luaL_checknumber yields a double, and narrowing to float keeps about seven
			// significant digits, so 0.1 arrives as 0.100000001.
			float outtime = (float)LuaDLL.luaL_checknumber(L, 2);
			roleBehaviour.SetOutLine(outtime);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int MoveTo(IntPtr L)
	{
		int result;
		try
		{
			// Five slots in this order: receiver, target x, y, z and a move time.
			ToLua.CheckArgsCount(L, 5);
			LuaFramework.RoleBehaviour roleBehaviour = (LuaFramework.RoleBehaviour)ToLua.CheckObject<LuaFramework.RoleBehaviour>(L, 1);
			float x = (float)LuaDLL.luaL_checknumber(L, 2);
			float y = (float)LuaDLL.luaL_checknumber(L, 3);
			float z = (float)LuaDLL.luaL_checknumber(L, 4);
			float moveTime = (float)LuaDLL.luaL_checknumber(L, 5);
			// Coordinates arrive as separate numbers, so Lua callers pass plain numbers instead of
			// building a Vector3.
			roleBehaviour.MoveTo(x, y, z, moveTime);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int StopMove(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			LuaFramework.RoleBehaviour roleBehaviour = (LuaFramework.RoleBehaviour)ToLua.CheckObject<LuaFramework.RoleBehaviour>(L, 1);
			roleBehaviour.StopMove();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int IsMoveEnd(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			LuaFramework.RoleBehaviour roleBehaviour = (LuaFramework.RoleBehaviour)ToLua.CheckObject<LuaFramework.RoleBehaviour>(L, 1);
			bool b = roleBehaviour.IsMoveEnd();
			// The C# bool becomes a Lua true or false, and the 1 below reports that single result.
			LuaDLL.lua_pushboolean(L, b);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Repel(IntPtr L)
	{
		int result;
		try
		{
			// Four slots: receiver, x, z and force; no y value is read, so only two coordinates
			// reach Repel.
			ToLua.CheckArgsCount(L, 4);
			LuaFramework.RoleBehaviour roleBehaviour = (LuaFramework.RoleBehaviour)ToLua.CheckObject<LuaFramework.RoleBehaviour>(L, 1);
			float x = (float)LuaDLL.luaL_checknumber(L, 2);
			float z = (float)LuaDLL.luaL_checknumber(L, 3);
			float force = (float)LuaDLL.luaL_checknumber(L, 4);
			roleBehaviour.Repel(x, z, force);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int StopRepel(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			LuaFramework.RoleBehaviour roleBehaviour = (LuaFramework.RoleBehaviour)ToLua.CheckObject<LuaFramework.RoleBehaviour>(L, 1);
			roleBehaviour.StopRepel();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Teleport(IntPtr L)
	{
		int result;
		try
		{
			// Eight slots: receiver, source x and y, destination x and y, a string, an integer
			// time and a float.
			ToLua.CheckArgsCount(L, 8);
			LuaFramework.RoleBehaviour roleBehaviour = (LuaFramework.RoleBehaviour)ToLua.CheckObject<LuaFramework.RoleBehaviour>(L, 1);
			float srcX = (float)LuaDLL.luaL_checknumber(L, 2);
			float srcY = (float)LuaDLL.luaL_checknumber(L, 3);
			float destX = (float)LuaDLL.luaL_checknumber(L, 4);
			float destY = (float)LuaDLL.luaL_checknumber(L, 5);
			string djNm = ToLua.CheckString(L, 6);
			// The double-to-int cast truncates toward zero, so a Lua value of 2.9 arrives as 2 and
			// -2.9 as -2.
			int useTime = (int)LuaDLL.luaL_checknumber(L, 7);
			float jumpTimeHeight = (float)LuaDLL.luaL_checknumber(L, 8);
			roleBehaviour.Teleport(srcX, srcY, destX, destY, djNm, useTime, jumpTimeHeight);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int StopTeleport(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			LuaFramework.RoleBehaviour roleBehaviour = (LuaFramework.RoleBehaviour)ToLua.CheckObject<LuaFramework.RoleBehaviour>(L, 1);
			roleBehaviour.StopTeleport();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Die(IntPtr L)
	{
		int result;
		try
		{
			// Eleven slots: the receiver plus the ten Die parameters in declaration order; leaving
			// off a trailing argument such as the sound name fails this check rather than taking a
			// default.
			ToLua.CheckArgsCount(L, 11);
			LuaFramework.RoleBehaviour roleBehaviour = (LuaFramework.RoleBehaviour)ToLua.CheckObject<LuaFramework.RoleBehaviour>(L, 1);
			string atkName = ToLua.CheckString(L, 2);
			bool die = LuaDLL.luaL_checkboolean(L, 3);
			int hurtState = (int)LuaDLL.luaL_checknumber(L, 4);
			float knockDis = (float)LuaDLL.luaL_checknumber(L, 5);
			float knockTime = (float)LuaDLL.luaL_checknumber(L, 6);
			string hurtNm = ToLua.CheckString(L, 7);
			string dieNm = ToLua.CheckString(L, 8);
			float animSpeed = (float)LuaDLL.luaL_checknumber(L, 9);
			// The enum is fetched boxed through the non-generic CheckObject with its type, then
			// unboxed by the cast.
			WrapMode animWrapMode = (WrapMode)ToLua.CheckObject(L, 10, typeof(WrapMode));
			string sndNm = ToLua.CheckString(L, 11);
			int b = roleBehaviour.Die(atkName, die, hurtState, knockDis, knockTime, hurtNm, dieNm, animSpeed, animWrapMode, sndNm);
			// Die's int result is pushed as a Lua integer, making this one of the callbacks that
			// returns a value.
			LuaDLL.lua_pushinteger(L, b);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int StopDie(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			LuaFramework.RoleBehaviour roleBehaviour = (LuaFramework.RoleBehaviour)ToLua.CheckObject<LuaFramework.RoleBehaviour>(L, 1);
			roleBehaviour.StopDie();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int RotateTo(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			LuaFramework.RoleBehaviour roleBehaviour = (LuaFramework.RoleBehaviour)ToLua.CheckObject<LuaFramework.RoleBehaviour>(L, 1);
			// Slot 2 is read through ToVector3, so here Lua passes a Vector3 value, unlike MoveTo,
			// which takes loose numbers.
			UnityEngine.Vector3 normal = ToLua.ToVector3(L, 2);
			float rotateTime = (float)LuaDLL.luaL_checknumber(L, 3);
			roleBehaviour.RotateTo(normal, rotateTime);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int IsRotateEnd(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			LuaFramework.RoleBehaviour roleBehaviour = (LuaFramework.RoleBehaviour)ToLua.CheckObject<LuaFramework.RoleBehaviour>(L, 1);
			bool b = roleBehaviour.IsRotateEnd();
			LuaDLL.lua_pushboolean(L, b);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int PlayAni(IntPtr L)
	{
		int result;
		try
		{
			// The overload is chosen by stack size: 3 values means no speed was given, 4 means an
			// explicit speed.
			int num = LuaDLL.lua_gettop(L);
			if (num == 3)
			{
				LuaFramework.RoleBehaviour roleBehaviour = (LuaFramework.RoleBehaviour)ToLua.CheckObject<LuaFramework.RoleBehaviour>(L, 1);
				string name = ToLua.CheckString(L, 2);
				WrapMode mode = (WrapMode)ToLua.CheckObject(L, 3, typeof(WrapMode));
				// With three values the speed is fixed at 1f, so role:PlayAni(name, mode) behaves
				// like passing 1 as a fourth argument.
				roleBehaviour.PlayAni(name, mode, 1f);
				result = 0;
			}
			else if (num == 4)
			{
				LuaFramework.RoleBehaviour roleBehaviour2 = (LuaFramework.RoleBehaviour)ToLua.CheckObject<LuaFramework.RoleBehaviour>(L, 1);
				string name2 = ToLua.CheckString(L, 2);
				WrapMode mode2 = (WrapMode)ToLua.CheckObject(L, 3, typeof(WrapMode));
				// The fourth slot must be a number; it takes the place of the 1f used in the
				// three-value branch.
				float speed = (float)LuaDLL.luaL_checknumber(L, 4);
				roleBehaviour2.PlayAni(name2, mode2, speed);
				result = 0;
			}
			else
			{
				// Any other count, for example 2 or 5 values, raises a Lua error with this message
				// instead of calling PlayAni.
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: LuaFramework.RoleBehaviour.PlayAni");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int IsPlayAniEnd(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			LuaFramework.RoleBehaviour roleBehaviour = (LuaFramework.RoleBehaviour)ToLua.CheckObject<LuaFramework.RoleBehaviour>(L, 1);
			string stateName = ToLua.CheckString(L, 2);
			// Unlike IsMoveEnd and IsRotateEnd, this query takes a state name in slot 2 besides
			// the receiver.
			bool b = roleBehaviour.IsPlayAniEnd(stateName);
			LuaDLL.lua_pushboolean(L, b);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int StopAni(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			LuaFramework.RoleBehaviour roleBehaviour = (LuaFramework.RoleBehaviour)ToLua.CheckObject<LuaFramework.RoleBehaviour>(L, 1);
			roleBehaviour.StopAni();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetAniTime(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			LuaFramework.RoleBehaviour roleBehaviour = (LuaFramework.RoleBehaviour)ToLua.CheckObject<LuaFramework.RoleBehaviour>(L, 1);
			string name = ToLua.CheckString(L, 2);
			float num = roleBehaviour.GetAniTime(name);
			// The float result is widened to double for lua_pushnumber, and that widening is
			// exact.
			LuaDLL.lua_pushnumber(L, (double)num);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetAnimationState(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			LuaFramework.RoleBehaviour roleBehaviour = (LuaFramework.RoleBehaviour)ToLua.CheckObject<LuaFramework.RoleBehaviour>(L, 1);
			// The caller supplies the Animation component in slot 2, alongside the animation name
			// in slot 3.
			Animation animation = (Animation)ToLua.CheckObject(L, 2, typeof(Animation));
			string animName = ToLua.CheckString(L, 3);
			AnimationState animationState = roleBehaviour.GetAnimationState(animation, animName);
			// PushSealed pushes the AnimationState as userdata of exactly that type, which fits
			// because AnimationState is sealed and cannot have a subtype.
			ToLua.PushSealed<AnimationState>(L, animationState);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetObjID(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			LuaFramework.RoleBehaviour roleBehaviour = (LuaFramework.RoleBehaviour)ToLua.CheckObject<LuaFramework.RoleBehaviour>(L, 1);
			int i = roleBehaviour.GetObjID();
			LuaDLL.lua_pushinteger(L, i);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int SetObjID(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			LuaFramework.RoleBehaviour roleBehaviour = (LuaFramework.RoleBehaviour)ToLua.CheckObject<LuaFramework.RoleBehaviour>(L, 1);
			// Truncating cast: passing 7.8 from Lua stores 7 as the object id.
			int objId = (int)LuaDLL.luaL_checknumber(L, 2);
			roleBehaviour.SetObjID(objId);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int ReleaseEffect(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			LuaFramework.RoleBehaviour roleBehaviour = (LuaFramework.RoleBehaviour)ToLua.CheckObject<LuaFramework.RoleBehaviour>(L, 1);
			roleBehaviour.ReleaseEffect();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Reset(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			LuaFramework.RoleBehaviour roleBehaviour = (LuaFramework.RoleBehaviour)ToLua.CheckObject<LuaFramework.RoleBehaviour>(L, 1);
			roleBehaviour.Reset();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int SetSpeed(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			LuaFramework.RoleBehaviour roleBehaviour = (LuaFramework.RoleBehaviour)ToLua.CheckObject<LuaFramework.RoleBehaviour>(L, 1);
			float speed = (float)LuaDLL.luaL_checknumber(L, 2);
			roleBehaviour.SetSpeed(speed);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetTimeGap(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			LuaFramework.RoleBehaviour roleBehaviour = (LuaFramework.RoleBehaviour)ToLua.CheckObject<LuaFramework.RoleBehaviour>(L, 1);
			float deltaTime = (float)LuaDLL.luaL_checknumber(L, 2);
			// Both the argument and the result pass through float, so Lua sees single-precision
			// values even though Lua numbers are doubles.
			float num = roleBehaviour.GetTimeGap(deltaTime);
			LuaDLL.lua_pushnumber(L, (double)num);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int op_Equality(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// ToObject does no type check, so both operands only need to be UnityEngine.Object; a
			// value of another CLR type makes the cast throw, and the catch turns that into a Lua
			// error.
			UnityEngine.Object x = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object y = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// This uses Unity's overloaded == for UnityEngine.Object, so a destroyed object
			// compares equal to null rather than only reference identity deciding the result.
			bool b = x == y;
			LuaDLL.lua_pushboolean(L, b);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_Funcs(IntPtr L)
	{
		// obj is declared outside the try so the catch can pass whatever was read from slot 1 to
		// toluaL_exception along with the message.
		object obj = null;
		int result;
		try
		{
			// The receiver is read without a type check; if slot 1 is not a RoleBehaviour, the
			// cast on the next line throws and the catch reports it.
			obj = ToLua.ToObject(L, 1);
			LuaFramework.RoleBehaviour roleBehaviour = (LuaFramework.RoleBehaviour)obj;
			LuaFramework.RoleBehaviour.Func[] v = roleBehaviour.Funcs;
			// The array goes through the Array overload of Push, so Lua receives it as a CLR array
			// object.
			ToLua.Push(L, (Array)v);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index Funcs on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_Functions(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			LuaFramework.RoleBehaviour roleBehaviour = (LuaFramework.RoleBehaviour)obj;
			// Functions is an object[] and is pushed through the same Array overload as Funcs.
			object[] v = roleBehaviour.Functions;
			ToLua.Push(L, (Array)v);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index Functions on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_FightRoleType(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			LuaFramework.RoleBehaviour roleBehaviour = (LuaFramework.RoleBehaviour)obj;
			// FightRoleType is an int and is pushed as a Lua integer.
			int i = roleBehaviour.FightRoleType;
			LuaDLL.lua_pushinteger(L, i);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index FightRoleType on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_Funcs(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			LuaFramework.RoleBehaviour roleBehaviour = (LuaFramework.RoleBehaviour)obj;
			// Slot 2 must be an array of Func or an error is raised; the resulting array is
			// assigned to the field as a whole, not merged element by element.
			LuaFramework.RoleBehaviour.Func[] funcs = ToLua.CheckObjectArray<LuaFramework.RoleBehaviour.Func>(L, 2);
			roleBehaviour.Funcs = funcs;
			// Setters push nothing, so they return 0.
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index Funcs on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_Functions(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			LuaFramework.RoleBehaviour roleBehaviour = (LuaFramework.RoleBehaviour)obj;
			// The non-generic CheckObjectArray yields an object[], which matches the element type
			// of the Functions field.
			object[] functions = ToLua.CheckObjectArray(L, 2);
			roleBehaviour.Functions = functions;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index Functions on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_FightRoleType(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			LuaFramework.RoleBehaviour roleBehaviour = (LuaFramework.RoleBehaviour)obj;
			// Truncates like the other int reads, so assigning 3.5 from Lua stores 3.
			int fightRoleType = (int)LuaDLL.luaL_checknumber(L, 2);
			roleBehaviour.FightRoleType = fightRoleType;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index FightRoleType on a nil value");
		}
		return result;
	}
}
