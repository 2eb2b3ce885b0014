using System;

namespace Quest.Toad.SAP.Util
{
    public class StringHelper
    {
        /// <summary>
        /// remove start-with string
        /// </summary>
        /// <param name="startWithString">the start-with string</param>
        /// <param name="str">the a string</param>
        /// <returns></returns>
        public static string IgnoreStartWithString(string startWithString, string str)
        {
            if (startWithString == null) { return str; }

            bool matchCondition = str.StartsWith(startWithString);
            if (!matchCondition) { return str; }
            
            string ret = str.Substring(startWithString.Length);
            return ret;
        }

        /// <summary>
        /// remove end-with string
        /// </summary>
        /// <param name="endWithString">the end-with string</param>
        /// <param name="str">the a string</param>
        /// <returns></returns>
        public static string IgnoreEndWithString(string endWithString, string str)
        {
            // Mirrors the prefix version: e.g. ("]", "a]]") gives "a]". Only one trailing copy is
            // removed.
            if (endWithString == null) { return str; }

            bool matchCondition = str.EndsWith(endWithString);
            if (!matchCondition) { return str; }

            string ret = str.Substring(0, str.Length - endWithString.Length);
            return ret;
        }

        /// <summary>
        /// remove the start-with string and end-with string
        /// </summary>
        /// <param name="startWithString">the start-with needed to be removed</param>
        /// <param name="endWithString">the end-with needed to be removed</param>
        /// <param name="str">the background string</param>
        /// <returns></returns>
        public static string IgnoreStartWithAndEndWithString(string startWithString, string endWithString, string str)
        {
            string ret = IgnoreStartWithString(startWithString, str);
            ret = IgnoreEndWithString(endWithString, ret);

            return ret;
        }
    }
}
