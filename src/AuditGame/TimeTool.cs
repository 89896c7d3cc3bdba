/*
 * Lazily created singleton that turns a number of seconds into a two-field minutes:seconds string,
 * folding any hours into the minutes field.
 */
using UnityEngine;

namespace AuditGame
{
    public class TimeTool
    {
        private static TimeTool _instance;

        public static TimeTool Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new TimeTool();
                }
                return _instance;
            }
        }

        /// <summary>
        /// 时间格式转换
        /// </summary>
        public string TimeTransformUpdate(int sec)
        {
            int hour = sec / 60 / 60;
            int min = sec % 3600 / 60;
            int sec2 = sec % 60;

            if (hour == 0 && min != 0)
            {
                return ChangeOneNumber(min) + ":" + ChangeOneNumber(sec2);
            }
            else if (hour == 0 && min == 0)
            {

                return "00:" + ChangeOneNumber(sec2);
            }

            // Hours become extra minutes. For example, 3725 gives hour 1, min 2 and sec2 5, so min
            // becomes 62 and the result is 62:05.
            min = hour * 60 + min;
            return ChangeOneNumber(min) + ":" + ChangeOneNumber(sec2);
        }

        public string ChangeOneNumber(int number)
        {
            // Only values below 10 get a leading zero, so 7 becomes 07 and 12 stays 12.
            return number < 10 ? ("0" + number) : (number.ToString());
        }
    }
}
