/*
 * Keeps one shared Random, so repeated calls go on drawing from the same sequence of non-negative
 * integers.
 */
using System;

namespace DorleRia.Schema.DB2.DBModel.Base.UtilitiesActions
{
    public static class RandomGen
    {
        private static Random rnd = new Random();

        public static int GetRandom()
        {
            return rnd.Next();
        }
    }
}
