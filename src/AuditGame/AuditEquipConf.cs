/*
 * Serializable configuration row for one piece of equipment; the equipment panel finds rows by
 * zbId and reads the icon, text ids and upgrade cost from them.
 */
using System;
using UnityEngine;
using LuaInterface;

namespace AuditGame
{
	[Serializable]
	public class AuditEquipConf {
		public int zbId;
		public int nameID;
		public int attackAdd;
		public int diffAdd;
		public int icon;
		public string iconName;
		public ResourceIDEnum costType;
		public int cost;
		public int zblv;
		public int zbdisID;
		public int lvUpCost;

	}//end of class
}//end of namespace
