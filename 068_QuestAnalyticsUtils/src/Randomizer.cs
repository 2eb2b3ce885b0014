/*
 * Produces random lowercase strings and integers from one shared Random instance, with each call
 * serialized by a private lock because Random is not thread-safe.
 */
using System;


using System.Linq;

using System.Text;



namespace Quest.Analytics.Utils

{
    public class Randomizer

    {

        public static Random rnd = new Random();

        private static readonly object rndLock = new object();

        public static string GetRandomString(int length)
        {

            lock (rndLock)
            {
            string validStr = "qwertyuiopasdfghjklzxcvbnm";

            StringBuilder builder = new StringBuilder();

            for (int i = 0; i < length; i++)

                builder.Append(validStr.Substring(rnd.Next(0, validStr.Length), 1));

            return builder.ToString();
            }

        }      

      

       public static int GetRendomNumber(int min, int max)
        {

            lock (rndLock)
            {
            // max is exclusive, and Next throws ArgumentOutOfRangeException when min exceeds max.
            return rnd.Next(min, max);
            }

        }

    }

}
