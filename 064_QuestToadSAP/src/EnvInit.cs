/*
 * Points SYBASE at the application directory, keeps its previous value in TOADSYBASE, and makes
 * that directory the current directory.
 */
using System;

using Quest.Toad.Util;
using Quest.Toad;

namespace Quest.Toad.SAP
{
    public static class EnvInit
    {
        public static void Init()
        {
            // This copy must run before SYBASE is overwritten on the next line, or TOADSYBASE
            // would receive the application directory.
            System.Environment.SetEnvironmentVariable("TOADSYBASE", System.Environment.GetEnvironmentVariable("SYBASE"));
            System.Environment.SetEnvironmentVariable("SYBASE", Global.ApplicationDirectory);
            System.Environment.CurrentDirectory = Global.ApplicationDirectory;            
        }
    }
}
