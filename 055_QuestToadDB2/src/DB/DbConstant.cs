/*
 * Display strings for grant states and read or write access kinds, exposed as static fields so
 * they are read without creating an instance.
 */
using System;

namespace Quest.Toad.DB2.DB
{
    public sealed class DbConstant
    {
        public DbConstant()
        {
        }

        public static String GrantYes = "Yes";
        public static String GrantNo = "No";
        public static String GrantYesGrantable = "Yes, Grantable";
        public static String AccessBothReadWrite = "Both read and write";
        public static String AccessRead = "Read";
        public static String AccessWrite = "Write";
    }
}
