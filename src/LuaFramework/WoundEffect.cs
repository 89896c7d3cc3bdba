/*
 * Destroys its own GameObject at the first physics step once Time.time reaches mDelTime, an
 * absolute time.
 */
using UnityEngine;

namespace LuaFramework
{
    public class WoundEffect : MonoBehaviour {
        
        public float mDelTime;

        public WoundEffect() { }

        public void FixedUpdate()
        {
            if (Time.time >= mDelTime)
            {
                DestroyImmediate(this.gameObject);
            }
        }
    }
    
}
