/*
 * Holds an empty constructor and an empty static method that do no work.
 */
using System.Security.Cryptography;


namespace LuaFramework.LuaFramework
{
    public class CallAllCodeManager
    {
        public CallAllCodeManager()
        {
        }

        public static void CallAllGarbageCode()
        {
        }
    }
}
