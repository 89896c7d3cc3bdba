/*
 * Base for flying items: holds an id and a duration, and reports when the item is within one world
 * unit of a position.
 */
using UnityEngine;

namespace LuaFramework
{
    public class BaseFlyItem : View
    {
        protected int mID;
        protected float mDuration;

        public bool Near (Vector3 position)
        {
            Vector3 to = transform.position;
            float fDist = Vector3.Distance(to, position);
            if (fDist <= 1) { return true; }
            return false;
        }
    }
}
