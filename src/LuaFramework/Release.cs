/*
 * Draws a debug panel of five 100 by 100 IMGUI buttons. One calls Util.ClearMemory, and the other
 * four call the named CacheTool functions with no arguments to create or destroy all roles and all
 * effects.
 */
using UnityEngine;

namespace LuaFramework
{
	public class Release : UnityEngine.MonoBehaviour
	{
		private void OnGUI()
		{
			if (GUI.Button(new Rect(100, 100, 100, 100), "清理"))
			{
				Util.ClearMemory();
			}
			if (GUI.Button(new Rect(210, 100, 100, 100), "创建所有角色"))
			{
				Util.CallFunc("CacheTool", "LoadAllRole", new object[0]);
			}
			if (GUI.Button(new Rect(320, 100, 100, 100), "创建所有光效"))
			{
				Util.CallFunc("CacheTool", "LoadAllEffect", new object[0]);
			}
			if (GUI.Button(new Rect(210, 210, 100, 100), "销毁所有角色"))
			{
				Util.CallFunc("CacheTool", "ReleaseAllRole", new object[0]);
			}
			if (GUI.Button(new Rect(320, 210, 100, 100), "销毁所有光效"))
			{
				Util.CallFunc("CacheTool", "ReleaseAllEffect", new object[0]);
			}
		}
	}
}
