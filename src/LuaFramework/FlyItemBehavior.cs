/*
 * Holds a target object, a Lua function and table, a direction vector, a speed and follow and
 * trigger flags for a View component; Update, StartSkill and Trigger have empty bodies and change
 * nothing.
 */
using UnityEngine;
using LuaInterface;

namespace LuaFramework
{
    public class FlyItemBehavior : View
    {
        private GameObject target;
        private LuaFunction luaFunc;
        private LuaTable luaTable;
        private Vector3 orientation;//初始力的方向

        private float speed;
        private bool isFollow;
        private bool isTrigger;


        // Update is called once per frame
        void Update()
        {
                
        }

        public void StartSkill(GameObject target,LuaFunction luaF,LuaTable luaT,bool orin,bool speed,bool isFollow)
        {

        }

        public void Trigger()
        {
            
        }
    }
}
